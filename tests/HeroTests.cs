using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HeroTests : SceneTest
{
    static Vector3 Pos(string name) { return Obj(name).transform.position; }
    static int ActiveChildren(string name)
    {
        Transform t = Obj(name).transform;
        return Enumerable.Range(0, t.childCount).Count(i => t.GetChild(i).gameObject.activeSelf);
    }
    static string Text(string name) { return Of<Text>(name).text; }

    [Fact]
    public void H1_walks_turns_jumps_and_lands()
    {
        Load(2);
        Engine.Axis("Horizontal", 1);
        Run(.5f);
        Assert.InRange(Pos("Player").x, 4.5f, 5.1f);
        Assert.Equal("Zark_Walk", State("Player"));
        Engine.Axis("Horizontal", -1);
        Run(.2f);
        // Facing is the sign of localScale.x. ShotSpawn ends up left of the player because setting
        // localScale mirrors child offsets: a child 1 unit to the right at scale x 1 sits 1 unit
        // to the left at x -1.
        Assert.True(Obj("Player").transform.localScale.x < 0);
        Assert.True(Pos("ShotSpawn").x < Pos("Player").x);
        Engine.Axis("Horizontal", 0);
        Run(.3f);
        Assert.Equal("Zark_Idle", State("Player"));
        Press("Jump");
        Run(.1f);
        Assert.Equal("Zark_Jump", State("Player"));
        Assert.True(Pos("Player").y > .2f);
        Run(1.5f);
        // Precision 1 rounds y to 0.0, so the hero must be within 0.05 of the ground.
        Assert.Equal(0, Pos("Player").y, 1);
        Assert.Equal("Zark_Idle", State("Player"));
        // After landing, the respawn point is expected at the hero's x to two decimals.
        Assert.Equal(Pos("Player").x, Pos("ResPoint").x, 2);
    }

    [Fact]
    public void H1_falling_is_capped_and_a_moving_platform_carries_the_hero()
    {
        Load(2);
        Place("Player", 0, 30);
        Of<Rigidbody2D>("Player").velocity = new Vector2(0, -40);
        // After one step, a fall speed set to -40 must be back within [-26, -25]. So it is capped
        // near 25, with room for one step of gravity.
        Engine.Step();
        Assert.InRange(Of<Rigidbody2D>("Player").velocity.y, -26f, -25f);

        Place("Player", 49, 0);
        Run(1);
        // Placed at x 49 and left for a second, the hero must be near x 52 and within half a unit
        // of the platform, so it rode the platform.
        Assert.InRange(Pos("Player").x, 51.5f, 52.5f);
        Assert.InRange(Pos("MovingPlatform").x - Pos("Player").x, -.5f, .5f);

        Place("Player", 0, 30);
        Of<Rigidbody2D>("Player").velocity = new Vector2(0, -1);
        // At the stub's 0.02 s per step, 0.2 s is ten steps. Gravity of 9.81 at scale 1 would add
        // only about 1.96 in that time, so reaching below -12 from -1 needs a stronger fall.
        Run(.2f);
        Assert.True(Of<Rigidbody2D>("Player").velocity.y < -12);
    }

    [Fact]
    public void H2_fire_alternates_the_hand_attacks_and_sends_waves_the_facing_way()
    {
        Load(2);
        Press("Fire");
        // This is read without a step, because the stub's Animator.Play switches the state at
        // once.
        Assert.Equal("Zark_Hand_Attack_0", State("Player"));
        Run(.5f);
        Assert.Equal("Zark_Idle", State("Player"));
        Assert.Equal("Idle", Field(Hero, "_moveStatePlayer").ToString());
        Assert.InRange(Pos("Zark_Wave").x, 6.5f, 8f);

        // One step with left input turns the hero, so the next wave goes left.
        Engine.Axis("Horizontal", -1);
        Engine.Step();
        Engine.Axis("Horizontal", 0);
        Press("Fire");
        Assert.Equal("Zark_Hand_Attack_1", State("Player"));
        GameObject left = Engine.Objects().Last(go => go.name == "Zark_Wave");
        Run(.5f);
        Assert.True(left.transform.position.x < Pos("Player").x - 5);
        // The hero's own waves cost no lives.
        Assert.Equal(4, Hero.Lives);
        Run(5);
        Assert.DoesNotContain(Engine.Objects(), go => go.name == "Zark_Wave");
    }

    [Fact]
    public void H3_hazards_take_lives_shown_by_the_hearts_with_a_second_without_damage()
    {
        Load(2);
        Assert.Equal(4, ActiveChildren("LivesBar"));
        Assert.Equal(4, ActiveChildren("LivesBarEmpty"));
        Place("Player", 22, 0);
        Run(.1f);
        Assert.Equal(3, Hero.Lives);
        Assert.Equal(3, ActiveChildren("LivesBar"));
        Assert.Equal(new Color(1f, .5f, .5f, 1).ToString(), Of<SpriteRenderer>("Player").color.ToString());
        // Stepping off and back within 0.2 s of the first hit costs nothing, since no damage is
        // taken for a second after a hit.
        Place("Player", 20, 0);
        Run(.1f);
        Place("Player", 22, 0);
        Run(.1f);
        Assert.Equal(3, Hero.Lives);
        Run(1);
        // Once that second has passed, the hazard at x 28 takes two lives, 3 to 1.
        Place("Player", 28, 0);
        Run(.1f);
        Assert.Equal(1, Hero.Lives);
        // The empty bar still shows all four hearts after lives are lost.
        Assert.Equal(4, ActiveChildren("LivesBarEmpty"));
    }

    [Fact]
    public void H3_enemy_probes_and_flying_bullets_take_lives()
    {
        Load(2);
        Place("Player", -40, 0);
        // Far to the left, 1.5 s is enough for one flying bullet to hit.
        Run(1.5f);
        Assert.Equal(3, Hero.Lives);
        Run(1);
        // Touching Enemy0 costs one more life.
        Place("Player", Pos("Enemy0").x, 0);
        Run(.1f);
        Assert.Equal(2, Hero.Lives);
    }

    [Fact]
    public void H3_death_pit_returns_the_hero_to_the_respawn_point_and_destroys_enemies()
    {
        Load(2);
        Engine.Axis("Horizontal", 1);
        Run(.3f);
        Engine.Axis("Horizontal", 0);
        // Standing still for 1.1 s after the walk moves the respawn point to x 3.
        Run(1.1f);
        Vector3 res = Pos("ResPoint");
        Assert.Equal(3, res.x, 1);
        // The pit at (35, -2.5) sends the hero back to that x and costs one life, 4 to 3.
        Place("Player", 35, -2.5f);
        Run(.1f);
        Assert.Equal(res.x, Pos("Player").x, 1);
        Assert.Equal(3, Hero.Lives);

        Place("Enemy0", 35, -2.5f);
        Run(.1f);
        Assert.DoesNotContain(Engine.Objects(), go => go.name == "Enemy0");
    }

    [Fact]
    public void H3_lives_above_the_maximum_are_dropped_not_clamped()
    {
        Load(2);
        Place("Player", 22, 0);
        Run(.1f);
        // The hazard leaves 3 lives. Then 3 + 2 = 5 exceeds the maximum of 4, so the whole gain is
        // dropped, while 3 + 1 = 4 is kept.
        Zark.RecieveHP(2);
        Assert.Equal(3, Hero.Lives);
        Zark.RecieveHP(1);
        Assert.Equal(4, Hero.Lives);
    }

    [Fact]
    public void H4_z_near_the_npc_talks_sentence_by_sentence_and_closes()
    {
        Load(2);
        // Z away from the NPC opens nothing.
        Press("Z");
        Run(.3f);
        Assert.False(Obj("DialogueInterface").activeSelf);
        Place("Player", 5, 0);
        Run(.1f);
        Assert.Contains("IsActive", Engine.Bools(Of<Animator>("DialogueMark")));
        Press("Z");
        Run(.3f);
        Assert.True(Obj("DialogueInterface").activeSelf);
        Assert.Equal("Keeper", Text("Name"));
        Assert.Equal("Welcome, Zark.", Text("Sentence"));
        // A Z right after opening keeps the first sentence; after a second, Z advances.
        Press("Z");
        Assert.Equal("Welcome, Zark.", Text("Sentence"));
        Run(1);
        Press("Z");
        Run(.2f);
        Assert.Equal("The palette turns with X.", Text("Sentence"));
        Press("Z");
        Run(.2f);
        Assert.Equal("The boss waits in the west.", Text("Sentence"));
        // Z after the last sentence closes the box.
        Press("Z");
        Run(.2f);
        Assert.False(Obj("DialogueInterface").activeSelf);
    }

    [Fact]
    public void H4_walking_away_ends_the_dialogue()
    {
        Load(2);
        Place("Player", 5, 0);
        Run(.1f);
        Press("Z");
        Run(.3f);
        Assert.True(Obj("DialogueInterface").activeSelf);
        // Moving to x 0 is far enough to end the talk and clear the mark's IsActive bool.
        Place("Player", 0, 0);
        Run(.1f);
        Assert.False(Obj("DialogueInterface").activeSelf);
        Assert.DoesNotContain("IsActive", Engine.Bools(Of<Animator>("DialogueMark")));
    }

    [Fact]
    public void H5_x_switches_the_palette_once_per_one_and_a_half_seconds()
    {
        Load(2);
        Place("Player", 5, 0);
        Run(.1f);
        Press("Z");
        Run(.3f);
        // SLInterface is opened by hand to check that X closes it together with the dialogue.
        Obj("SLInterface").SetActive(true);
        Press("X");
        Run(.1f);
        Assert.True(Global.BW);
        Assert.False(Obj("DialogueInterface").activeSelf);
        Assert.False(Obj("SLInterface").activeSelf);
        Assert.Equal("Ground_BW", Of<SpriteRenderer>("Ground0").sprite.name);
        Assert.Equal("Torch_BW", State("Torch"));
        Assert.True(Obj("BWBridge").activeSelf);
        Assert.False(Obj("ColorBridge").activeSelf);
        Assert.Equal("LevelTheme_BW", Of<AudioSource>("LevelMusic").clip.name);
        Assert.Equal("Noise2", State("Noise"));
        Assert.True(Of<AudioSource>("Noise").isPlaying);
        Assert.True(Obj("HintCanvas").activeSelf);

        // X again 0.1 s later is ignored; after a further 1.5 s it switches back.
        Press("X");
        Run(.1f);
        Assert.True(Global.BW);
        Run(1.5f);
        Press("X");
        Run(.1f);
        Assert.False(Global.BW);
        Assert.Equal("Ground", Of<SpriteRenderer>("Ground0").sprite.name);
        Assert.Equal("Torch", State("Torch"));
        Assert.False(Obj("BWBridge").activeSelf);
        Assert.Equal("LevelTheme", Of<AudioSource>("LevelMusic").clip.name);
        Assert.False(Obj("HintCanvas").activeSelf);
    }

    [Fact]
    public void H6_enemy_wanders_charges_the_hero_and_dies_to_hits()
    {
        Load(2);
        float x = Pos("Enemy0").x;
        Run(5);
        Assert.NotEqual(x, Pos("Enemy0").x);
        Assert.Equal("Enemy_0_Idle", State("Enemy0"));

        Place("Enemy0", 14, -.5f);
        Place("Player", 14, 0);
        Run(.1f);
        Assert.Equal("Enemy_0_Attack", State("Enemy0"));
        // Precision 1 puts the charge speed between 9.95 and 10.05, in either direction.
        Assert.Equal(10, System.Math.Abs(Of<Rigidbody2D>("Enemy0").velocity.x), 1);
        Place("Player", 0, 0);
        Run(.1f);
        Assert.Equal("Enemy_0_Idle", State("Enemy0"));

        // These are two hits of 1. The first scores 1 point, and the second, which kills, brings
        // the total to 3.
        Click("Enemy0", "Receive", 1);
        Assert.Equal(1, Global.points);
        Click("Enemy0", "Receive", 1);
        Run(.1f);
        Assert.Equal(3, Global.points);
        Assert.DoesNotContain(Engine.Objects(), go => go.name == "Enemy0");
        Assert.Contains(Engine.Objects(), go => go.name == "EnemyDeath");
    }

    [Fact]
    public void H6_a_kill_scores_nothing_extra_under_points_lock()
    {
        Load(2);
        Global.pointsLock = true;
        // With pointsLock set, the kill still happens but the score stays 0.
        Click("Enemy0", "Receive", 5);
        Run(.1f);
        Assert.Equal(0, Global.points);
        Assert.DoesNotContain(Engine.Objects(), go => go.name == "Enemy0");
    }

    [Fact]
    public void H7_platform_travels_and_conveyor_pushes_the_hero()
    {
        Load(2);
        float far = 0;
        // 250 steps of 0.02 s make 5 s, in which the platform must reach its far end near x 59 and
        // be on its way back.
        for (int i = 0; i < 250; i++)
        {
            Engine.Step();
            far = System.Math.Max(far, Pos("MovingPlatform").x);
        }
        Assert.InRange(far, 58.7f, 59.2f);
        Assert.InRange(Pos("MovingPlatform").x, 53f, 57f);

        Assert.Equal("ConveyorWork", State("Conveyor"));
        // From x 62 the conveyor carries the hero 1.5 units in 0.5 s, which is 3 units a second.
        // Switched off, it leaves him where he is.
        Place("Player", 62, 0);
        Run(.5f);
        Assert.Equal(63.5f, Pos("Player").x, 1);
        Of<Conveyor>("Conveyor").Active = false;
        Run(.5f);
        Assert.Equal("ConveyorIdle", State("Conveyor"));
        Assert.Equal(63.5f, Pos("Player").x, 1);

        Load(2);
        // Once stops at the far end with no speed. WithPlatformTeleport is back near the start
        // after 4 s.
        SetMode(Of<MovingPlatform>("MovingPlatform"), "Once");
        Run(4);
        Assert.InRange(Pos("MovingPlatform").x, 58.7f, 59.2f);
        Assert.Equal(0, Of<Rigidbody2D>("MovingPlatform").velocity.x);
        Load(2);
        SetMode(Of<MovingPlatform>("MovingPlatform"), "WithPlatformTeleport");
        Run(4);
        Assert.InRange(Pos("MovingPlatform").x, 49, 51.5f);
    }

    [Fact]
    public void H7_decorations_turn_drop_and_follow_the_palette()
    {
        Load(2);
        Quaternion saw = Obj("Saw").transform.rotation, bg = Obj("BG1").transform.rotation;
        float cloud = Pos("Cloud").x;
        Assert.False(Obj("HintCanvas").activeSelf);
        Run(.1f);
        Assert.NotEqual(saw.z, Obj("Saw").transform.rotation.z);
        Assert.NotEqual(bg.z, Obj("BG1").transform.rotation.z);
        Assert.NotEqual(0, Obj("SawOnStick").transform.rotation.z);
        Assert.NotEqual(0, Obj("Star").transform.rotation.z);
        // The cloud moves 1 unit a second, so 0.1 in 0.1 s.
        Assert.Equal(cloud + .1f, Pos("Cloud").x, 2);
        Assert.Single(Engine.Objects(), go => go.name == "Leaf");
        Assert.Single(Engine.Objects(), go => go.name == "Drop0");
        // A second drop appears by about 3.2 s.
        Run(3.1f);
        Assert.Single(Engine.Objects(), go => go.name == "Drop1");
        Assert.True(Pos("Drop0").y < 6);
        Run(10);
        // No drop is seen below -2.1, and 3 to 6 exist at once after about 13 s.
        Assert.All(Engine.Objects().Where(go => go.name.StartsWith("Drop")), go => Assert.True(go.transform.position.y > -2.1f));
        Assert.InRange(Engine.Objects().Count(go => go.name.StartsWith("Drop")), 3, 6);
    }

    [Fact]
    public void H8_camera_snaps_for_a_second_then_follows_by_camera_type()
    {
        Load(2);
        Place("Player", 10, 0);
        Run(.1f);
        // Within the first second the camera snaps to the hero, at x 10 and 2 above him, while
        // BackgroundFar sits at x 8.
        Assert.Equal(10, Pos("Main Camera").x, 2);
        Assert.Equal(2, Pos("Main Camera").y, 2);
        Assert.Equal(10, Pos("Background").x, 2);
        Assert.Equal(8, Pos("BackgroundFar").x, 2);
        Run(1);
        // In one step, type 1 covers 0.3 of the 10-unit gap, which is 3 %. Type 2 moves a little
        // further, 0.1 to 0.2, and type 0 jumps straight to the hero.
        Global.CameraType = 1;
        Place("Player", 20, 0);
        Engine.Step();
        Assert.Equal(10.3f, Pos("Main Camera").x, 2);
        Global.CameraType = 2;
        Engine.Step();
        Assert.InRange(Pos("Main Camera").x, 10.4f, 10.5f);
        Global.CameraType = 0;
        Engine.Step();
        Assert.Equal(20, Pos("Main Camera").x, 2);
    }

    [Fact]
    public void H9_boss_room_buttons_hurt_the_boss_once_each_until_it_dies()
    {
        Load(2);
        // Entering the boss room at x -15 shows three boss hearts.
        Place("Player", -15, 0);
        Run(.2f);
        Assert.True(Global.BossRoom);
        Assert.Equal(3, ActiveChildren("LivesBarBoss"));
        Assert.Equal(3, ActiveChildren("LivesBarBossEmpty"));
        Run(1);
        Assert.True(Of<MusicPlay>("BossMusic").volume_adjuster > .9f);
        Assert.NotEqual(0, Obj("BossEye").transform.rotation.z);
        Run(3);
        GameObject button = Engine.Objects().First(go => go.name == "BossButton");
        // A button press costs the boss a life and scores 10. The same button pressed again right
        // away does nothing.
        Place("Player", -44.5f, 0);
        Run(.1f);
        Assert.Equal(2, Of<BossDamageReceiver>("Boss").Lives);
        Assert.Equal(2, ActiveChildren("LivesBarBoss"));
        Assert.Equal("BossButton_Pressed", button.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(10, Global.points);
        Place("Player", -40, 0);
        Run(.1f);
        Place("Player", -44.5f, 0);
        Run(.1f);
        Assert.Equal(2, Of<BossDamageReceiver>("Boss").Lives);

        // After 10 s a press works again. The fatal one ends the fight: the boss is gone, the
        // score is 120, colour is restored and DaEnd is set.
        Place("Player", -40, 0);
        Run(10);
        Place("Player", -44.5f, 0);
        Run(.1f);
        Assert.DoesNotContain(Engine.Objects(), go => go.name == "Boss");
        Assert.Contains(Engine.Objects(), go => go.name == "BossDeath");
        Assert.Equal(120, Global.points);
        Assert.False(Global.BossRoom);
        Assert.False(Global.BW);
        Assert.True(Global.DaEnd);
    }

    [Fact]
    public void H10_points_text_shows_the_score_from_zero()
    {
        // This is set before Load. The points text still starts at 0, and a hit of 1 shows 1.
        Global.points = 50;
        Load(2);
        Assert.Equal("0", Text("PointsText"));
        Click("Enemy0", "Receive", 1);
        Run(.1f);
        Assert.Equal("1", Text("PointsText"));
    }
}
