// Does Unity's part: builds each scene's objects, runs the frames and passes on the players' taps from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Game
{
    /// <summary>
    /// A half turn about z: with z = 1 and w = 0, the stub's product sends (x, y, z) to (-x, -y,
    /// z), so player 2's side faces the other way.
    /// </summary>
    static readonly Quaternion turned = new Quaternion { z = 1 };
    /// <summary>
    /// Stands in for the buttons' click handlers and decides what can be tapped; it holds only the
    /// current scene's buttons.
    /// </summary>
    readonly Dictionary<Button, Action> clicks = new Dictionary<Button, Action>();

    public static void Main()
    {
        var game = new Game();
        Console.Write(game.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(game.Command(line.Trim()));
        }
    }

    public Game()
    {
        Application.levels["Menu"] = Menu;
        Application.levels["CarSelection"] = CarSelection;
        Application.levels["RaceWars"] = RaceWars;
        // Launch empties the kept set first, so every object of an earlier Game is dropped; the
        // extra frame runs Start on the menu's scripts.
        Application.Launch("Menu");
        Application.RunFrame();
    }

    public string Command(string line)
    {
        // A match must be on an active object, enabled and interactable, with a name equal to the
        // whole trimmed line.
        var button = clicks.Keys.FirstOrDefault(b => b.gameObject.name == line && b.gameObject.activeInHierarchy && b.enabled && b.interactable);
        if (line.StartsWith("wait "))
        {
            // At a time scale of 1, "wait 4.1" runs about 205 frames of 0.02 s.
            var end = Time.time + float.Parse(line[5..], CultureInfo.InvariantCulture);
            while (Time.time < end)
            {
                Frame();
            }
        }
        else if (button == null)
        {
            return line + " can't be tapped\n" + Screen();
        }
        else
        {
            clicks[button]();
            // The frame after a tap, or two if the scene changes, lets the returned screen show
            // its result.
            Frame();
        }
        return Screen();
    }

    public string Screen()
    {
        // Objects follow in creation order, each with its position and the text of its first Text
        // if that is not empty, e.g. "Result1 (0.00, -1.00, 0.00): Winner".
        var screen = Application.loadedLevelName + ", aspect " + Camera.main.aspect.ToString("F2", CultureInfo.InvariantCulture) + "\n";
        foreach (var o in GameObject.all.Where(o => o.activeInHierarchy))
        {
            var text = o.components.OfType<Text>().FirstOrDefault()?.text;
            screen += o.name + " " + o.transform.position + (string.IsNullOrEmpty(text) ? "" : ": " + text) + "\n";
        }
        return screen;
    }

    // A frame that loads a scene is followed by one more, so that the screen shows the new scene started.
    static void Frame()
    {
        var scene = Application.loadedLevelName;
        Application.RunFrame();
        if (Application.loadedLevelName != scene)
        {
            Application.RunFrame();
        }
    }

    void NewScene()
    {
        // Each scene builder starts here, as loading has dropped the old buttons and camera.
        clicks.Clear();
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraAdjustToAspectRatio>();
    }

    GameObject Place(string name, float x, float y)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    Button AddButton(string name, float x, float y, Action click)
    {
        var button = Place(name, x, y).AddComponent<Button>();
        clicks[button] = click;
        return button;
    }

    Text AddText(string name, float y) => Place(name, 0, y).AddComponent<Text>();

    void Menu()
    {
        NewScene();
        var call = new GameObject("CallRaceWars").AddComponent<CallRaceWars>();
        AddButton("Race", 0, 1, () => { call.SetMode("Normal"); call.Load("CarSelection"); });
        AddButton("NoMistake", 0, -1, () => { call.SetMode("NoMistake"); call.Load("CarSelection"); });
    }

    void CarSelection()
    {
        NewScene();
        // The cars start hidden, so they show on screen only through what the selectors do with
        // them.
        var cars = new[] { "Red", "Green", "Blue" }.Select(colour => new GameObject(colour)).ToList();
        cars.ForEach(car => car.SetActive(false));
        var next = new GameObject("NextScene").AddComponent<NextScene>();
        next.levelName = "RaceWars";
        next.readybutton1 = Selector(1, cars, -3, Quaternion.identity);
        next.readybutton2 = Selector(2, cars, 3, turned);
    }

    Button Selector(int player, List<GameObject> cars, float y, Quaternion rotation)
    {
        var selector = Place("CarSelector" + player, 0, y);
        selector.transform.rotation = rotation;
        var cars2 = selector.AddComponent<CarSelector2>();
        cars2.carList1 = cars;
        // A player's buttons sit at 1.5 times the selector's height, -4.5 or 4.5.
        AddButton("Next" + player, 2, y * 1.5f, cars2.Next);
        AddButton("Previous" + player, -2, y * 1.5f, cars2.Previous);
        // Declared first so the action can reach its own button; after one tap, a second is
        // refused.
        Button ready = null;
        ready = AddButton("Ready" + player, 0, y * 1.5f, () => { cars2.Ready(); ready.interactable = false; });
        return ready;
    }

    void RaceWars()
    {
        NewScene();
        // Its action needs the CallRaceWars that is added next to its own object; it starts
        // hidden, so it can't be tapped until shown.
        var back = AddButton("Back", 0, 0, null);
        var call = back.gameObject.AddComponent<CallRaceWars>();
        clicks[back] = () => call.Load("Menu");
        back.gameObject.SetActive(false);
        var player1 = Player(1, -4, Quaternion.identity);
        var player2 = Player(2, 4, turned);
        // The pairs are mirrored: player 1's forward button b1 is at x = 2 below, and player 2's
        // b3 is at x = -2 above.
        var b1 = AddButton("b1", 2, -5, () => player1.Move(1));
        var b2 = AddButton("b2", -2, -5, () => player1.Move(-1));
        var b3 = AddButton("b3", -2, 5, () => player2.Move(1));
        var b4 = AddButton("b4", 2, 5, () => player2.Move(-1));
        foreach (var player in new[] { player1, player2 })
        {
            player.b1 = b1;
            player.b2 = b2;
            player.b3 = b3;
            player.b4 = b4;
            player.backButtons = back.gameObject;
        }
        // One text per side serves both players: Result1 is player 1's win text and player 2's
        // lose text, so either outcome shows on both sides.
        player1.wintext = player2.loseText = AddText("Result1", -1);
        player2.wintext = player1.loseText = AddText("Result2", 1);
        var exchange = new GameObject("RandomExchange").AddComponent<RandomExchange>();
        exchange.button1 = b1.transform;
        exchange.button2 = b2.transform;
        exchange.button3 = b3.transform;
        exchange.button4 = b4.transform;
    }

    PlayerMovement Player(int number, float y, Quaternion rotation)
    {
        var player = Place("Player" + number, 0, y).AddComponent<PlayerMovement>();
        player.transform.rotation = rotation;
        player.mistakes = AddText("Mistakes" + number, y / 2);
        player.mistakes.text = "Mistakes Allowed: 3";
        player.mistakes.gameObject.AddComponent<VisibleIfMode>();
        return player;
    }
}
