/*
 * Builds every object of the game in code and registers how each scene is filled. Register first
 * makes prefabs, which Host.Prefab takes out of the live world so they are never updated but can
 * still be copied by Instantiate. It then stores one builder per scene name in Host.scenes, and
 * Host.Step runs that builder when the scene loads. Menu builders also refill buttons, the named
 * UI actions the console driver calls. Add fills component fields by reflection from name and
 * value pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static GameObject ball, chaser, ranged;
    public static Dictionary<string, Action<string>> buttons;

    public static void Register()
    {
        var death = Host.Prefab(new GameObject("Death"));
        ball = Body("Ball", 0.1f, true, 0);
        Add<Effects>(ball, "effect_hit", Host.Prefab(new GameObject("Hit")));
        chaser = Host.Prefab(Enemy_Prefab<Enemy_Chasher>("Chaser", death, 150f, 1));
        ranged = Enemy_Prefab<Enemy_Ranged>("Ranged", death, 300f, 3, "distance2stop", 5f);
        // The ball becomes a prefab here, and it is the same object the player's Player_Shoot is
        // given later, so both sides fire one template.
        Add<Enemy_Shoot>(ranged, "frontal_point", Point(ranged, 0, -0.8f), "ball_fab", Host.Prefab(ball), "ball_force", 10f, "seconds_per_shot", 1.5f, "distance_shotting", 3.5f);
        // Made a prefab only after its shoot point and health bar exist, because removing a prefab
        // also removes its child objects; children added later would stay live.
        Host.Prefab(ranged);
        Host.scenes["Main_Menu"] = () =>
        {
            Add<Game_Manager>(new GameObject("Game_Manager"));
            var settings = Add<Settings_Menu>(new GameObject("Settings_Menu"));
            // Menu replaces the buttons dictionary, so the settings actions must be added after it
            // or they would be lost.
            Menu();
            buttons["one"] = value => settings.Set_one();
            buttons["three"] = value => settings.Set_three();
            buttons["spawn"] = value => settings.Spawn_Rate(float.Parse(value));
        };
        Host.scenes["Game"] = () =>
        {
            var player = Body("Player", 0.5f, false, 1);
            Add<SpriteRenderer>(player, "sprite", new Sprite { name = "Player" });
            Add<Player_Move>(player, "hp_bar", Bar(null), "Max_Hp", 100, "acel_power", 100f, "rotation_power", 3f, "screen_x_limit", 9f, "screen_y_limit", 5f,
                "sprite80", new Sprite { name = "Player80" }, "sprite40", new Sprite { name = "Player40" }, "chaser_damage", 20, "ranged_damage", 10);
            Add<Player_Shoot>(player, "fire_point_frontal", Point(player, 0, -0.8f), "fire_point_side_rigth", new List<Transform> { Point(player, 0.8f, 0) },
                "fire_point_side_left", new List<Transform> { Point(player, -0.8f, 0) }, "cannon_ball_fab", ball, "ball_force", 10f);
            Add<Enemy_Spawner_Controller>(new GameObject("Spawner"), "Enemy_type", new List<GameObject> { chaser, ranged },
                "Enemy_spawn_location", new List<Transform> { Point(null, -9, -1), Point(null, 9, -1), Point(null, 0, -7) });
            Add<Timer>(new GameObject("Timer"));
            buttons.Clear();
        };
        Host.scenes["Final_Scene"] = () =>
        {
            var score = new GameObject("Final_Score");
            var final_score = Add<Final_Score>(score, "score_text", Add<Text>(score));
            Menu();
            buttons["reset_points"] = value => final_score.Reset_Points();
            buttons["reset_settings"] = value => final_score.Reset_Settings();
        };
    }

    private static void Menu()
    {
        var menu = Add<Main_Menu>(new GameObject("Main_Menu"));
        buttons = new Dictionary<string, Action<string>> { ["play"] = value => menu.Play_Game(), ["menu"] = value => menu.Go_Menu() };
    }

    /// <summary>
    /// Sets the fields every enemy shares, then appends the type's own pairs; Add applies the pairs
    /// in order, so a name repeated in fields overrides the shared value.
    /// </summary>
    private static GameObject Enemy_Prefab<T>(string name, GameObject death, float speed, float drag, params object[] fields) where T : Enemy, new()
    {
        var enemy = Body(name, 0.5f, false, drag);
        Add<SpriteRenderer>(enemy, "sprite", new Sprite { name = name });
        Add<T>(enemy, new object[] { "rb", enemy.GetComponent<Rigidbody2D>(), "hp_bar", Bar(enemy), "Max_Hp", 100, "speed", speed, "player_dmg", 20,
            "sprite60", new Sprite { name = name + "60" }, "sprite40", new Sprite { name = name + "40" }, "death_anim", death }.Concat(fields).ToArray());
        return enemy;
    }

    private static GameObject Body(string name, float radius, bool trigger, float drag)
    {
        // The tag equals the name, so FindWithTag("Player") finds the player.
        var body = new GameObject(name) { tag = name };
        Add<Rigidbody2D>(body, "drag", drag);
        Add<CircleCollider2D>(body, "radius", radius, "isTrigger", trigger);
        return body;
    }

    private static Transform Point(GameObject parent, float x, float y)
    {
        var point = new GameObject("Point").transform;
        // A null parent leaves the point at top level, where its local position is also its world
        // position.
        point.SetParent(parent?.transform);
        point.localPosition = new Vector3(x, y, 0);
        return point;
    }

    private static Health_Bar Bar(GameObject parent)
    {
        var slider = Point(parent, 0, 1).gameObject;
        // The slider sits one unit above its parent and starts full, at 100 of 100.
        return Add<Health_Bar>(slider, "slider", Add<Slider>(slider, "maxValue", 100f, "value", 100f));
    }

    private static T Add<T>(GameObject owner, params object[] fields) where T : Component, new()
    {
        var script = owner.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            FieldInfo field = null;
            // GetField does not return private fields of base types, so the walk climbs the
            // hierarchy until some type declares the name; a name that no type has ends in an
            // exception once the walk passes object.
            for (var type = typeof(T); field == null; type = type.BaseType)
            {
                field = type.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            field.SetValue(script, fields[i + 1]);
        }
        return script;
    }
}
