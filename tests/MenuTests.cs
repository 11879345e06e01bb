using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    static float[] Sliders()
    {
        return new[] { Of<Slider>("MasterSlider").value, Of<Slider>("MusicSlider").value, Of<Slider>("SoundSlider").value };
    }

    [Fact]
    public void M1_settings_are_saved_and_read_back_at_the_next_start()
    {
        Load(0);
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
        Assert.Equal(.4f, Global.music, 4);
        Assert.Equal(.2f, Global.sound, 4);
        Assert.True(File.Exists(Application.dataPath + "/Saves/settings.sv"));

        Engine.Reset();
        Global.mastervolume = Global.music = Global.sound = 0;
        Load(0);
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
        Assert.Equal(new[] { .3f, 1f, 1f }, Sliders());
        Assert.Contains(Log, l => !l.StartsWith("0.") && !l.StartsWith("error"));
    }
}

class FloatEq : System.Collections.Generic.IEqualityComparer<float>
{
    public bool Equals(float a, float b) { return System.Math.Abs(a - b) < 1e-4; }
    public int GetHashCode(float f) { return 0; }
}
