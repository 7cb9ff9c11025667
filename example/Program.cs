/*
 * Drives the game from text commands on standard input and prints a status line after each one. A
 * key word holds its axis value and presses its button for the given number of frames. A word
 * found in Scenes.buttons calls that UI action with the second word and steps one frame. Any other
 * word only prints the status line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

var keys = new Dictionary<string, (string, float)>
{
    ["up"] = ("Vertical", 1), ["down"] = ("Vertical", -1), ["left"] = ("Horizontal", -1), ["right"] = ("Horizontal", 1),
    ["fire1"] = ("Fire1", 0), ["fire2"] = ("Fire2", 0), ["wait"] = ("", 0)
};
Scenes.Register();
SceneManager.LoadScene("Main_Menu");
for (var line = "wait"; line != null; line = Console.ReadLine())
{
    // The appended "1" makes the count or argument default to 1: "up" gives ["up","1"], and "up 5"
    // gives ["up","5","1"].
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("1").ToArray();
    if (keys.TryGetValue(words[0], out var key))
    {
        // Host.Step clears pressed after every frame, so the button counts only on the first step,
        // while the axis stays held until the Clear below.
        Host.pressed.Add(key.Item1);
        Host.axes[key.Item1] = key.Item2;
        for (int i = int.Parse(words[1]); i > 0; i--)
        {
            Host.Step();
        }
        Host.axes.Clear();
    }
    else if (Scenes.buttons.TryGetValue(words[0], out var button))
    {
        button(words[1]);
        Host.Step();
    }
    var scene = SceneManager.GetActiveScene().name;
    var text = $"{scene} {Time.time:0.00}s";
    if (scene == "Game")
    {
        var player = Object.FindObjectOfType<Player_Move>();
        text += Ship(player, player.hp_bar) + string.Concat(Object.FindObjectsOfType<Enemy>().Select(enemy => Ship(enemy, enemy.hp_bar))) + $" | balls {Object.FindObjectsOfType<Effects>().Length}";
    }
    if (scene == "Final_Scene")
    {
        text += " | score " + Object.FindObjectOfType<Text>().text;
    }
    Console.WriteLine(text);
}

string Ship(Component ship, Health_Bar bar)
{
    var p = ship.transform.position;
    return $" | {ship.gameObject.name} ({p.x:0.0}, {p.y:0.0}) {ship.transform.angle:0}deg {ship.GetComponent<SpriteRenderer>().sprite.name} hp {bar.slider.value}";
}
