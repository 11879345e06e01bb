using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Order is master, music, sound, and the asserts compare these arrays by position.
    /// </summary>
    static float[] Sliders()
    {
        return new[] { Of<Slider>("MasterSlider").value, Of<Slider>("MusicSlider").value, Of<Slider>("SoundSlider").value };
    }

    [Fact]
    public void M1_settings_are_saved_and_read_back_at_the_next_start()
    {
        Load(0);
        // The sliders start at .5, 1, 1 while all three globals are .5, so slider values and
        // stored volumes are not the same numbers.
        Assert.Equal(new[] { .5f, 1f, 1f }, Sliders());
        Assert.Equal(new[] { .5f, .5f, .5f }, new[] { Global.mastervolume, Global.music, Global.sound });

        Click("Menu", "Settings");
        Assert.True(Obj("Settings").activeSelf);
        Click("Menu", "SetMaster", .8f);
        Click("Menu", "SetMusic", .5f);
        Click("Menu", "SetSound", .25f);
        Click("Menu", "SaveSettings");
        Click("Menu", "Cancel");
        Assert.False(Obj("Settings").activeSelf);
        Assert.Equal(.8f, Global.mastervolume, 4);
        // Music and sound are stored as slider value times master: .5 × .8 = .4 and .25 × .8 = .2.
        Assert.Equal(.4f, Global.music, 4);
        Assert.Equal(.2f, Global.sound, 4);
        Assert.True(File.Exists(Application.dataPath + "/Saves/settings.sv"));

        // Globals are zeroed after the reset so the restored sliders can only come from the saved
        // file.
        Engine.Reset();
        Global.mastervolume = Global.music = Global.sound = 0;
        Load(0);
        // Values come back through the file, so they are compared within 1e-4 instead of exactly.
        Assert.Equal(new[] { .8f, .5f, .25f }, Sliders(), new FloatEq());
    }

    [Fact]
    public void M1_a_damaged_settings_file_is_logged_and_the_values_stay()
    {
        Directory.CreateDirectory(Application.dataPath + "/Saves");
        File.WriteAllText(Application.dataPath + "/Saves/settings.sv", "not a settings file");
        Global.mastervolume = Global.music = Global.sound = .3f;
        Load(0);
        Assert.Equal(.3f, Global.mastervolume);
        // With an unreadable file, the master slider follows the unchanged .3 global and the music
        // and sound sliders keep 1.
        Assert.Equal(new[] { .3f, 1f, 1f }, Sliders());
        // At least one log line must start with neither "0." nor "error".
        Assert.Contains(Log, l => !l.StartsWith("0.") && !l.StartsWith("error"));
    }
}

class FloatEq : System.Collections.Generic.IEqualityComparer<float>
{
    /// <summary>
    /// The 1e-4 tolerance matches the 4-digit precision used in the asserts above.
    /// </summary>
    public bool Equals(float a, float b) { return System.Math.Abs(a - b) < 1e-4; }
    /// <summary>
    /// All floats share one hash, so two values that Equals treats as equal never get different
    /// hashes.
    /// </summary>
    public int GetHashCode(float f) { return 0; }
}

public class GameFlowTests : SceneTest
{
    /// <summary>
    /// This depends on the panel's message Text being its second child.
    /// </summary>
    static string Info(string panel) { return Obj(panel).transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text; }

    [Fact]
    public void M2_new_game_goes_through_loading_to_level_2_at_the_origin()
    {
        // BW and a half time scale are set first so the asserts can show that a new game clears
        // both.
        Global.BW = true;
        Load(0);
        Time.timeScale = .5f;
        Click("Menu", "NewGame");
        // Level 1 is the loading scene, and 1.2 s is enough to reach level 2.
        Assert.Equal(1, Application.loadedLevel);
        Run(1.2f);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(0, Obj("Player").transform.position.x, 2);
        Assert.Equal(0, Obj("Player").transform.position.y, 1);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Global.BW);
    }

    [Fact]
    public void M4_save_point_saves_the_hero_and_M3_loads_it_back()
    {
        NewGame();
        Place("Player", -6, 0);
        Run(.1f);
        Assert.True(Obj("SLInterface").activeSelf);
        // Two right clicks from slot 0 select slot 2, which is written to save2.sv.
        Click("SLManager", "RightButton");
        Click("SLManager", "RightButton");
        // These values are set just before saving so the load below can show them restored: BW
        // true and points 7 as SavedPoints.
        Global.BW = true;
        Global.points = 7;
        Click("SLManager", "Save");
        Click("SLManager", "EndSL");
        Assert.False(Obj("SLInterface").activeSelf);
        Assert.True(File.Exists(Application.dataPath + "/Saves/save2.sv"));

        // Leaving the save point and entering it again must reopen the interface, and X closes it.
        Place("Player", 3, 0);
        Run(.2f);
        Place("Player", -6, 0);
        Run(.1f);
        Assert.True(Obj("SLInterface").activeSelf);
        Press("X");
        Assert.False(Obj("SLInterface").activeSelf);

        Load(0);
        Click("Menu", "LoadGame");
        Assert.True(Obj("LoadPanel").activeSelf);
        Click("Menu", "RightButton");
        Click("Menu", "RightButton");
        Assert.Equal("2", Obj("SlotNumber").GetComponent<UnityEngine.UI.Text>().text);
        // BW is cleared first, so only the loaded save can set it back to true.
        Global.BW = false;
        Click("Menu", "Load");
        Assert.Equal(1, Application.loadedLevel);
        Run(1.2f);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(-6, Obj("Player").transform.position.x, 1);
        Assert.True(Global.BW);
        Assert.Equal(4, Global.health);
        Assert.Equal(7, Global.SavedPoints);
    }

    [Fact]
    public void M3_load_panel_slots_and_its_errors()
    {
        Load(0);
        Click("Menu", "LoadGame");
        // Left from slot 0 plays Decline and the slot stays 0.
        Click("Menu", "LeftButton");
        Assert.Equal("Decline", Of<AudioSource>("Menu").clip.name);
        Assert.Equal("0", Obj("SlotNumber").GetComponent<UnityEngine.UI.Text>().text);
        Click("Menu", "Load");
        Assert.Equal("Save file doesn't exist", Info("LoadPanel"));

        Directory.CreateDirectory(Application.dataPath + "/Saves");
        File.WriteAllText(Application.dataPath + "/Saves/save1.sv", "damaged");
        Click("Menu", "RightButton");
        Click("Menu", "Load");
        Assert.Equal("Your save file is corrupted or outdated", Info("LoadPanel"));
        // A corrupted save leaves the menu scene loaded.
        Assert.Equal(0, Application.loadedLevel);
        Click("Menu", "XButton");
        Assert.False(Obj("LoadPanel").activeSelf);
    }

    [Fact]
    public void M5_exit_game_quits()
    {
        Load(0);
        Click("Menu", "ExitGame");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void M6_title_reaches_point_1_and_starts_the_sides_and_the_mask()
    {
        Global.music = .5f;
        Load(0);
        Transform left = Obj("SideLeft").transform;
        Assert.False(Of<MainMenuSides>("SideLeft").Active);
        Run(1.5f);
        Assert.True(Of<MainMenuSides>("SideLeft").Active);
        Assert.True(Of<MainMenuSides>("SideRight").Active);
        Assert.True(left.position.x > -10);
        Run(4);
        Assert.InRange(Obj("Title").transform.position.y, 4.7f, 5.3f);
        Assert.InRange(left.position.x, -10.1f, -5.9f);
        Assert.InRange(Obj("MaskAnchor").transform.position.x, -4.2f, 4.2f);
        // In Once mode the mask stops at the right end with zero velocity.
        SetMode(Of<MenuMaskMove>("MenuMask"), "Once");
        Run(6);
        Assert.InRange(Obj("MaskAnchor").transform.position.x, 3.6f, 4.2f);
        Assert.Equal(0, Of<Rigidbody2D>("MenuMask").velocity.x);
        AudioSource music = Of<AudioSource>("MusicPlayer");
        Assert.True(music.isPlaying);
        Assert.Equal("MenuTheme", music.clip.name);
        // Music volume follows Global.music, which was set to .5 before the load.
        Assert.Equal(.5f, music.volume);
    }

    [Fact]
    public void M7_dead_menu_respawns_and_exits_to_the_main_menu()
    {
        NewGame();
        Place("Player", 28, 0);
        Run(3);
        RespawnFromDeadMenu(2);

        Place("Player", 28, 0);
        Run(3);
        // An odd time scale is set so the exit can be seen restoring 1.
        Time.timeScale = .001f;
        Click("DeadMenu", "ExitInMainMenu");
        Run(.1f);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
        // Exactly one DDOL object must exist after returning to the menu, and no Player is carried
        // over.
        Assert.DoesNotContain(Engine.Objects(), go => go.name == "Player");
        Assert.Single(Engine.Objects(), go => go.name == "DDOL");
        Click("Menu", "NewGame");
        Run(1.2f);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void M8_escape_pauses_and_resumes()
    {
        NewGame();
        Press("Escape");
        Assert.True(Obj("PauseMenu").activeSelf);
        // Pausing sets the time scale to .001, not 0.
        Assert.Equal(.001f, Time.timeScale);
        Run(.5f);
        Press("Escape");
        Assert.False(Obj("PauseMenu").activeSelf);
        Assert.Equal(1, Time.timeScale);
        // An Escape pressed right after resuming, with no time run in between, must leave the menu
        // closed.
        Press("Escape");
        Assert.False(Obj("PauseMenu").activeSelf);
        Run(.3f);

        Place("Player", 28, 0);
        Run(3);
        Press("Escape");
        Click("PauseMenu", "Respawn");
        Run(.1f);
        Assert.Equal(1, Application.loadedLevel);
        Run(1.2f);
        Assert.Equal(2, Application.loadedLevel);
        Assert.False(Obj("DeadMenu").activeSelf);
        // A respawn from the pause menu restores 4 lives and reloads through the loading scene.
        Assert.Equal(4, Hero.Lives);
        Assert.Equal(1, Time.timeScale);

        Press("Escape");
        Click("PauseMenu", "ExitInMainMenu");
        Assert.Equal(0, Application.loadedLevel);
    }
}
