// The start: plays the scene on typed input, one line at a time, and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        GameScene s = new GameScene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // At most three words with empty ones dropped, so the third keeps the rest of the
            // line, spaces included; a line of fewer than two words is skipped.
            string[] w = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length < 2)
                continue;
            if (w[0] == "wait")
            {
                // For example "wait 1" advances 50 frames of 0.02 s before printing the state.
                s.Wait(Number(w[1]));
                Show(s);
            }
            else if (w[0] == "join")
                WaitPlayer.instance.WaitForPlayers(int.Parse(w[1]));
            else if (w[0] == "type" && w.Length == 3)
                Type(w[1] == "phone" ? new TMP_PhoneNumberValidator() : new TMP_DigitValidator(), w[2]);
            else if (InputDevice.For(w[0]) is InputDevice device)
            {
                float[] v = w[1].Split(',').Select(Number).ToArray();
                device.Set(w[0], new Vector2(v[0], v.Length > 1 ? v[1] : 0));
            }
            else
                Console.WriteLine("not understood: " + line);
        }
    }

    /// <summary>
    /// Invariant culture makes a dot the decimal mark on any system; text that is not a number
    /// throws out of Main.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    // As a TextMesh Pro input field does with a custom validator: one character at a time.
    static void Type(TMP_InputValidator validator, string input)
    {
        // text and pos persist across characters, since the validator may change both through ref.
        string text = "";
        int pos = 0;
        foreach (char ch in input)
        {
            // A returned 0 counts as refused, any other character as taken.
            bool taken = validator.Validate(ref text, ref pos, ch) != 0;
            Console.WriteLine($"'{ch}' {(taken ? "taken" : "refused")}: {text}");
        }
    }

    static void Show(GameScene s)
    {
        Console.WriteLine($"--- time {Time.time:0.00} s, timeScale {Time.timeScale}");
        Console.WriteLine($"menus: pause {On(s.pauseMenu)}, wait {On(s.waitMenu)}, player-one text {On(s.playerOneText)}");
        Character(s.penguin, s.construct.slider);
        Character(s.bear, s.pickup.slider);
        Console.WriteLine($"penguin's building type {s.construct.activeBuilding}, cost display: {s.costText.text}");
        Console.WriteLine("polar bear carries: " + (s.pickup.carriedBuilding ? s.pickup.carriedBuilding.gameObject.name : "nothing"));
        Console.WriteLine("buildings: " + Placed(Baubehoerde.instance.buildings));
        Console.WriteLine("ores: " + Placed(Baubehoerde.instance.ores));
        Console.WriteLine($"ore stock: red {InvManager.instance.redOre}, green {InvManager.instance.greenOre}");
        // Stars are counted by the name Instantiate gives copies, and only active ones, since
        // FindObjectsOfType skips inactive objects.
        Console.WriteLine($"meteors {Object.FindObjectsOfType<MeteoriteGravity>().Length}, shooting stars {Object.FindObjectsOfType<GameObject>().Count(o => o.name == "Star(Clone)")}");
        Console.WriteLine($"player at {s.player.transform.position}");
        Console.WriteLine($"fail particle played: penguin {Fail(s.penguin)}, polar bear {Fail(s.bear)}; polar bear animator triggered {s.pickup.anim.triggers}");
    }

    static string On(GameObject go) => go.activeSelf ? "shown" : "hidden";

    static int Fail(CharacterMove cm) => cm.GetComponentInChildren<ParticleSystem>().plays;

    static void Character(CharacterMove cm, Slider slider)
    {
        // The slider value is shown only while the slider's object is active.
        string bar = slider.gameObject.activeSelf ? $", slider {slider.value:0.0}" : "";
        Console.WriteLine($"{cm.gameObject.name}: position {cm.position:0.000}, dir {cm.dir}{bar}");
    }

    static string Placed(List<Placeable> placed)
    {
        // Only ores get an Animator in GameScene, so only they show a shone count.
        return string.Join(", ", placed.Select(p => $"{p.gameObject.name} at {p.progress:0.000}" + (p.GetComponentInChildren<Animator>() is Animator a ? $" shone {a.triggers}" : "")));
    }
}
