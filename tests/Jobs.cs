/*
 * Checks the game's rules end to end by stepping the stub Host frame by frame. xUnit builds a new
 * Jobs instance per test, so each test registers the scenes again and loads Main_Menu, though
 * Host's static lists carry over. Helpers start a round, drop prefab copies onto a target to force
 * collisions, and read score, health, sprites and counts back. Each Step adds 0.02 s, so 50 frames
 * are one second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class Jobs
{
    public Jobs()
    {
        Scenes.Register();
        Load("Main_Menu");
    }

    [Fact]
    public void Start_Keeps_Menu_Managers()
    {
        var gm = Find<Game_Manager>();
        var sm = Find<Settings_Menu>();
        Assert.Equal(("Main_Menu", 60f, 4f), (Scene(), sm.Timed_end, sm.Spawn_Time));
        Load("Game");
        Assert.Equal((gm, sm), (Find<Game_Manager>(), Find<Settings_Menu>()));
    }

    [Fact]
    public void Menu_Buttons_Load_Scenes()
    {
        Play();
        Assert.Equal("Game", Scene());
        Load("Final_Scene");
        Find<Main_Menu>().Go_Menu();
        Run(1);
        Assert.Equal("Main_Menu", Scene());
    }

    [Fact]
    public void Set_Three_Outlasts_60_Seconds()
    {
        Find<Settings_Menu>().Set_three();
        Play();
        // 3010 frames are 60.2 s, past the default 60-second round, yet with Set_three the round
        // must still be running.
        Run(3010);
        Assert.Equal("Game", Scene());
    }

    [Fact]
    public void Ship_Stays_On_Screen_Sails_Only_Ahead_And_Turns()
    {
        var ship = Play().transform;
        ship.position = new Vector3(20, 20, 0);
        Host.axes["Vertical"] = -1;
        Run(50);
        // Starting far off screen and pressing back for one second, the ship is held at the limits
        // of 9 and 5 that Scenes gives it.
        Assert.Equal((9f, 5f), (ship.position.x, ship.position.y));
        Host.axes["Vertical"] = 1;
        Run(50);
        Assert.True(ship.position.y < 4.5f);
        Host.axes["Horizontal"] = 1;
        Run(10);
        Host.axes.Clear();
        // Ten frames at the rotation_power of 3 that Scenes gives the player add up to the
        // expected 30 degrees.
        Assert.Equal(-30, ship.angle);
    }

    [Fact]
    public void Cannons_Fire_Balls_For_5_Seconds()
    {
        Play();
        Host.pressed.Add("Fire1");
        Run(1);
        var front = Find<Effects>().transform;
        Host.pressed.Add("Fire2");
        // The front ball is 246 frames (4.92 s) old here and the three balls remain; ten more
        // frames take them past 5 s.
        Run(245);
        Assert.Equal(3, Balls());
        Assert.True(front.position.y < -40);
        Run(10);
        Assert.Equal(0, Balls());
    }

    [Fact]
    public void Ball_Hit_Leaves_An_Effect_For_1_Second()
    {
        Hit(Scenes.ball, Play(Scenes.ranged, 5), 1);
        Assert.Equal((0, 1), (Balls(), Count("Hit")));
        // 51 frames are 1.02 s, just past the one-second life of the hit effect.
        Run(51);
        Assert.Equal(0, Count("Hit"));
    }

    [Fact]
    public void Balls_Sink_An_Enemy_For_A_Point()
    {
        var enemy = Play(Scenes.ranged, -4.5f);
        var score = Score();
        Hit(Scenes.ball, enemy, 2);
        // Two balls leave 60 of 100, so each ball takes 20 and the fifth one empties the bar.
        Assert.Equal((60f, "Ranged60"), (enemy.GetComponent<Enemy>().hp_bar.slider.value, Sprite(enemy)));
        Hit(Scenes.ball, enemy, 1);
        Assert.Equal("Ranged40", Sprite(enemy));
        Hit(Scenes.ball, enemy, 2);
        Assert.Equal((null, score + 1, 1), (Find<Enemy>(), Score(), Count("Death")));
        Run(51);
        Assert.Equal(0, Count("Death"));
    }

    [Fact]
    public void Chaser_Rams_The_Player_And_Explodes()
    {
        Hit(Scenes.ball, Play(Scenes.chaser, 5), 1);
        var score = Score();
        // 130 frames (2.6 s) let the chaser reach the player at the origin; 80 is 100 minus the
        // chaser_damage of 20.
        Run(130);
        Assert.Equal((null, 1, score + 1, 80f), (Find<Enemy>(), Count("Death"), Score(), Player_Hp()));
    }

    [Fact]
    public void Ranged_Holds_Off_And_Shoots_In_Range()
    {
        var ranged = Play(Scenes.ranged, -9);
        Run(250);
        // Starting 9 below the player, the enemy should halt near its distance2stop of 5, outside
        // its shooting distance of 3.5, so no ball exists.
        Assert.InRange(ranged.transform.position.y, -5, -3.5f);
        Assert.Equal(0, Balls());
        ranged.transform.position = new Vector3(0, -3, 0);
        // At 3 units it is inside 3.5; two seconds at one shot per 1.5 s allow one or two hits of
        // ranged_damage 10, hence 80 to 90.
        Run(100);
        Assert.InRange(Player_Hp(), 80, 90);
    }

    [Fact]
    public void Balls_And_Chaser_Rams_Sink_The_Player()
    {
        var player = Play();
        Hit(Scenes.ranged, player, 1);
        Hit(Scenes.ball, player, 2);
        Assert.Equal((80f, "Player80"), (Player_Hp(), Sprite(player)));
        Hit(Scenes.chaser, player, 2);
        Assert.Equal("Player40", Sprite(player));
        Hit(Scenes.chaser, player, 3);
        Assert.Equal("Final_Scene", Scene());
    }

    [Fact]
    public void Spawner_Sends_Enemies_Every_Spawn_Time()
    {
        Find<Settings_Menu>().Spawn_Rate(1);
        Find<Main_Menu>().Play_Game();
        Run(1);
        var enemy = Find<Enemy>().transform.position;
        Assert.Contains((enemy.x, enemy.y), new[] { (-9f, -1f), (9f, -1f), (0f, -7f) });
        Run(55);
        Assert.Equal(2, Object.FindObjectsOfType<Enemy>().Length);
    }

    [Fact]
    public void Round_Ends_After_Timed_End()
    {
        Find<Settings_Menu>().Set_three();
        Find<Settings_Menu>().Set_one();
        Play(Scenes.ranged, -9);
        var score = Score();
        Run(2990);
        Assert.Equal("Game", Scene());
        Run(20);
        Assert.Equal(("Final_Scene", score), (Scene(), Score()));
    }

    [Fact]
    public void Final_Screen_Shows_And_Resets()
    {
        Play(Scenes.chaser, 9);
        Run(1);
        var gm = Find<Game_Manager>();
        gm.Score = 7;
        Load("Final_Scene");
        Assert.Equal("7", Find<Text>().text);
        Find<Final_Score>().Reset_Points();
        Find<Final_Score>().Reset_Settings();
        Run(1);
        Assert.Equal(0, gm.Score);
        Assert.DoesNotContain(gm, Object.FindObjectsOfType<Game_Manager>());
    }

    private static GameObject Play(GameObject enemy = null, float y = 0)
    {
        // With a spawn rate of 1000, no further enemies are expected during a test. The enemy
        // present after one frame is destroyed, and one more frame lets Host remove it.
        Find<Settings_Menu>().Spawn_Rate(1000);
        Find<Main_Menu>().Play_Game();
        Run(1);
        Object.Destroy(Find<Enemy>().gameObject);
        Run(1);
        return enemy == null ? GameObject.FindWithTag("Player") : Object.Instantiate(enemy, new Vector3(0, y, 0), Quaternion.identity);
    }

    private static void Hit(GameObject prefab, GameObject target, int times)
    {
        for (int i = 0; i < times; i++)
        {
            // The copy lands on the target's position, and one frame lets Host detect the overlap
            // and send the enter messages.
            Object.Instantiate(prefab, target.transform.position, Quaternion.identity);
            Run(1);
        }
    }

    private static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Run(1);
    }

    private static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Host.Step();
        }
    }

    private static float Player_Hp() => Find<Player_Move>().hp_bar.slider.value;
    private static int Score() => Find<Game_Manager>().Score;
    private static int Balls() => Object.FindObjectsOfType<Effects>().Length;
    private static T Find<T>() => Object.FindObjectOfType<T>();
    private static string Scene() => SceneManager.GetActiveScene().name;
    private static string Sprite(GameObject ship) => ship.GetComponent<SpriteRenderer>().sprite.name;
    /// <summary>
    /// Every object has one Transform, so this counts live objects with that name; prefabs are
    /// outside the live list and are not counted.
    /// </summary>
    private static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == name);
}
