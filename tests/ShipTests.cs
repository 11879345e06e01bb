/*
 * Checks the player ship scene end to end by driving it as a game would. Each test loads scene 3,
 * sets input axes or presses buttons, and moves objects by name. It then advances simulated time
 * by seconds or single steps and asserts positions, object counts, lives, points, charges and
 * sprites. The static Global fields are shared between the tests, so tests that depend on points
 * set Global.points themselves first. Pos, Ship and Count are short lookups by exact object name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShipTests : SceneTest
{
    static Vector3 Pos(string name) { return Obj(name).transform.position; }
    static PlayerShip Ship { get { return Of<PlayerShip>("Player"); } }
    /// <summary>
    /// Counts only objects whose name matches exactly, so "Drone1" and "Drone2" are separate names
    /// here. Where any drone will do, the tests use StartsWith("Drone") instead.
    /// </summary>
    static int Count(string name) { return Engine.Objects().Count(go => go.name == name); }

    /// <summary>The ship level with its blocks placed, the ship just below the boss room.</summary>
    static GameObject AtBossRoom()
    {
        Load(3, .3f);
        GameObject block = Obj("BossBlock");
        // The block's y plus 4 sets where the ship starts. The returned block lets callers refer
        // to it, though the tests shown here do not use it.
        Place("Player", 0, block.transform.position.y + 4);
        Run(.1f);
        return block;
    }

    [Fact]
    public void S1_flies_up_steers_and_stops_at_the_walls()
    {
        Load(3);
        float y = Pos("Player").y;
        Run(1);
        // After one second the ship has climbed 10 units, which matches the ForwardSpeed of 10
        // that S3 asserts.
        Assert.Equal(y + 10, Pos("Player").y, 0);
        Assert.Equal(0, Pos("Main Camera").x);
        Assert.Equal(Pos("Player").y + 2, Pos("Main Camera").y, 2);
        Assert.Equal(Pos("Player").y, Pos("WallLeft").y, 1);
        Assert.Equal(0, Pos("Background").x);
        Engine.Axis("Horizontal", 1);
        Run(.5f);
        Assert.Equal(5, Pos("Player").x, 0);
        Run(1);
        // Another second of holding right would pass x = 15 at the earlier rate, but x stays
        // between 6.5 and 7.1, so the wall stops the ship.
        Assert.InRange(Pos("Player").x, 6.5f, 7.1f);
        Engine.Axis("Horizontal", -1);
        Run(.2f);
        // Steering left for 0.2 s moves the ship from about 7 back to about 5, which is 10 units
        // per second sideways.
        Assert.InRange(Pos("Player").x, 4.5f, 5.1f);
    }

    [Fact]
    public void S2_fires_bullets_that_rise_for_their_range_and_kill_enemies()
    {
        Load(3, .02f);
        Run(.5f);
        GameObject first = Engine.Objects().First(go => go.name == "Ship_Bullet");
        Assert.InRange(Count("Ship_Bullet"), 2, 4);
        float y = first.transform.position.y;
        Run(.5f);
        Assert.Equal(y + 7, first.transform.position.y, 0);
        Press("Fire");
        Assert.InRange(Count("Ship_Bullet"), 6, 8);
        Run(2);
        // A destroyed Unity object compares equal to null, so this checks that the first bullet
        // was removed once its range ran out.
        Assert.True(first == null);

        GameObject drone = Engine.Objects().First(go => go.name == "Drone1");
        Place("Player", drone.transform.position.x, drone.transform.position.y - 6);
        // Points are reset first, so 10 afterwards is exactly the reward for this one drone.
        Global.points = 0;
        Run(.6f);
        Assert.True(drone == null);
        Assert.Equal(10, Global.points);
    }

    [Fact]
    public void S2_a_bullet_that_survives_its_hit_hurts_the_same_target_once()
    {
        GameObject block = AtBossRoom();
        Run(.1f);
        GameObject boss = Obj("Boss_0");
        GameObject bullet = Engine.Objects().Last(go => go.name == "Ship_Bullet");
        bullet.GetComponent<Ship_Bullet>().DestroyAfterDamage = false;
        bullet.GetComponent<Ship_Bullet>().MovingSpeed = 0;
        bullet.transform.position = boss.transform.position;
        Engine.Step();
        Engine.Step();
        Engine.Step();
        // The stationary bullet stays inside the boss for three steps, yet lives end at 16 from
        // the 20 seen in S6. The repeated overlap is therefore counted as one hit.
        Assert.Equal(16, boss.GetComponent<BossDamageReceiver>().Lives);
    }

    [Fact]
    public void S3_charges_come_every_25_points_and_a_boost_spends_one()
    {
        Load(3);
        Engine.Axis("Vertical", 1);
        Run(.1f);
        Assert.Equal(10, Ship.ForwardSpeed);
        Engine.Axis("Vertical", 0);
        Global.points = 100;
        Run(.2f);
        // The assertion expects 3 charges for 100 points, not 100 / 25 = 4.
        Assert.Equal(3, Ship.CurrentCharges);
        Assert.Equal("Charge3", Of<SpriteRenderer>("ChargeIndicator").sprite.name);

        Engine.Axis("Vertical", 1);
        Engine.Step();
        Assert.Equal(2, Ship.CurrentCharges);
        // One boost step spends a charge and raises speed from 10 to 17.5.
        Assert.Equal(17.5f, Ship.ForwardSpeed);
        Assert.Equal("Thrust1", Of<SpriteRenderer>("Thruster").sprite.name);
        Assert.Equal("Charge2", Of<SpriteRenderer>("ChargeIndicator").sprite.name);
        Run(1);
        Assert.Equal(new Color(0, 1, 0, .5f).ToString(), Of<SpriteRenderer>("ChargeIndicator").color.ToString());
        Run(1.1f);
        // At 2.1 s after the boost began, speed is back to 10, and charges are still 2.
        Assert.Equal(10, Ship.ForwardSpeed);
        Assert.Equal("Thrust0", Of<SpriteRenderer>("Thruster").sprite.name);
        Assert.Equal(2, Ship.CurrentCharges);
        Run(3);
        // The vertical axis has stayed at 1 since the first boost, so another charge is spent
        // during the next three seconds.
        Assert.Equal(1, Ship.CurrentCharges);
    }

    [Fact]
    public void S3_a_boost_destroys_enemies_in_reach()
    {
        Load(3, .3f);
        // With 25 points the ship has exactly one charge for the boost.
        Global.points = 25;
        Run(.1f);
        GameObject drone = Engine.Objects().First(go => go.name.StartsWith("Drone"));
        Engine.Axis("Vertical", 1);
        Engine.Step();
        Engine.Axis("Vertical", 0);
        Place("Player", drone.transform.position.x, drone.transform.position.y - 2);
        Engine.Step();
        Engine.Step();
        Assert.True(drone == null);
        // The drone dies while lives stay at 4, so a boost kill costs no life.
        Assert.Equal(4, Ship.Lives);
    }

    [Fact]
    public void S4_enemies_and_boss_bullets_take_lives_and_the_dead_menu_respawns_the_ship()
    {
        Load(0);
        Load(3, .3f);
        GameObject drone = Engine.Objects().First(go => go.name.StartsWith("Drone"));
        Place("Player", drone.transform.position.x, drone.transform.position.y);
        Run(.1f);
        Assert.Equal(3, Ship.Lives);
        Assert.Equal(new Color(.5f, 1, .5f, 1).ToString(), Of<SpriteRenderer>("Player").color.ToString());
        // The test waits 1.1 s before each next hit, the same gap it leaves after every rock
        // below.
        Run(1.1f);
        for (int i = 0; i < 3; i++)
        {
            GameObject rock = Engine.Objects().First(go => go.name == "Rock");
            Place("Player", rock.transform.position.x, rock.transform.position.y);
            Run(1.1f);
        }
        Assert.Equal(0, Ship.Lives);
        RespawnFromDeadMenu(3);
    }

    [Fact]
    public void S5_generator_keeps_its_blocks_then_one_boss_block_with_enemies_at_the_spawners()
    {
        Load(3, .3f);
        Assert.Equal(5, Count("In"));
        Assert.Equal(1, Count("BossBlock"));
        Assert.Equal(0, Count("Out"));
        Assert.Equal(0, Count("EnemySpawner"));
        GameObject[] drones = Engine.Objects().Where(go => go.name.StartsWith("Drone")).ToArray();
        Assert.Equal(10, drones.Length);
        // rotation.z is a quaternion component, so any non-zero value means that drone is turned
        // about z.
        Assert.Contains(drones, d => d.transform.rotation.z != 0);
        float[] ys = Engine.Objects().Where(go => go.name == "In").Select(go => go.transform.position.y).OrderBy(y => y).ToArray();
        // The blocks are 20 units apart. The boss block at 110 continues the same step after the
        // last block at 90.
        Assert.Equal(new float[] { 10, 30, 50, 70, 90 }, ys);
        Assert.Equal(110, Pos("BossBlock").y);
    }

    [Fact]
    public void S6_boss_teleports_beside_the_ship_and_fires_bullets_and_asteroids()
    {
        AtBossRoom();
        Place("Player", 0, Pos("Player").y + 2);
        Run(.6f);
        Assert.True(Global.BossRoom);
        Assert.Equal(20, Of<BossDamageReceiver>("Boss_0").Lives);
        Assert.True(Count("Boss_0_Bullet") >= 1);
        Assert.True(Count("BulletTrail") >= 1);
        GameObject shot = Engine.Objects().First(go => go.name == "Boss_0_Bullet");
        // Boss shots rise more slowly than the ship, while the boss itself moves at exactly ship
        // speed.
        Assert.True(shot.GetComponent<Rigidbody2D>().velocity.y < Ship.ForwardSpeed);
        Assert.Equal(Ship.ForwardSpeed, Of<Rigidbody2D>("Boss_0").velocity.y);

        Ship.Wave0Damage = 0;
        Assert.True(RunUntil(() => Count("Zapp") == 2, 4));
        Assert.InRange(System.Math.Abs(Pos("Boss_0").x - Pos("Player").x), .5f, 1.5f);
        Assert.True(RunUntil(() => Count("AsteroidField") == 1, 1));
        Engine.Axis("Horizontal", 1);
        Assert.True(RunUntil(() => Count("BulletBurst") >= 1, 6));
        Engine.Axis("Horizontal", 0);
        // Holding right until a burst appears leaves the ship with fewer than its 4 starting
        // lives.
        Assert.True(Ship.Lives < 4);
    }

    [Fact]
    public void S6_a_boss_between_two_walls_sidesteps_a_shot_with_one_jump()
    {
        AtBossRoom();
        Vector3 boss = Pos("Boss_0");
        Place("WallLeft", boss.x - 1.6f, boss.y);
        Place("WallRight", boss.x + 1.6f, boss.y);
        GameObject bullet = Engine.Objects().Last(go => go.name == "Ship_Bullet");
        bullet.GetComponent<Ship_Bullet>().MovingSpeed = 0;
        bullet.transform.position = Pos("BulletCheckLeft");
        Engine.Step();
        // The walls stand 1.6 units to each side of the boss, but one step moves the boss 4 units
        // left, past the left wall.
        Assert.Equal(boss.x - 4, Pos("Boss_0").x, 1);
        Assert.Equal(2, Count("Zapp"));
    }

    [Fact]
    public void S6_the_boss_shot_down_shows_the_end_panel_four_seconds_later()
    {
        AtBossRoom();
        // 20 matches the boss's starting lives from S6.
        Ship.Wave0Damage = 20;
        Assert.True(RunUntil(() => Global.DaEnd, 4));
        Assert.DoesNotContain(Engine.Objects(), go => go.name == "Boss_0");
        Assert.False(Global.BossRoom);
        Assert.False(Obj("DaEnd").activeSelf);
        // The end panel stays inactive when DaEnd is set and is active 4.1 s later.
        Run(4.1f);
        Assert.True(Obj("DaEnd").activeSelf);
    }
}
