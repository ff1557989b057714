// The engine's part for scene1, and no more: the scene built in code, its frames, the typed actions.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Program drives scene1 from text commands: Main reads a line, Act applies it and then runs one
/// status frame, and Start builds the scene and prints the first status line.
/// </summary>
public static class Program
{
    /// <summary>
    /// This flag is cleared when Application.quitting fires. That ends Main's read loop and stops
    /// Act from printing a status line after a quit.
    /// </summary>
    static bool running;

    /// <summary>
    /// The static constructor subscribes once per process, so every Application.Quit prints "quit"
    /// and clears running, whichever scene is loaded.
    /// </summary>
    static Program() => Application.quitting += () =>
    {
        Console.WriteLine("quit");
        running = false;
    };

    public static void Main()
    {
        Start();
        string line;
        // The loop stops at end of input, where ReadLine gives null, or once a quit has cleared
        // running.
        while (running && (line = Console.ReadLine()) != null)
            Act(line);
    }

    // Loads the first scene and runs a frame, as the engine does at launch.
    public static void Start()
    {
        // The flag is set before the scene loads so that Act steps a frame after each action.
        running = true;
        // The builder must be registered before LoadScene, which looks the scene up by this name
        // and calls it.
        Engine.scenes["scene1"] = Scene1;
        SceneManager.LoadScene("scene1");
        // This first frame runs Awake, Start and Update on the new scripts and prints the launch
        // status line.
        Step();
    }

    public static void Act(string line)
    {
        // Blank entries are dropped, so extra spaces are harmless. An empty line gives no first
        // word and falls to "unknown action".
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "click": Click(words[1]); break;
            case "touch": Contact(words, "OnCollisionEnter"); break;
            case "leave": Contact(words, "OnCollisionExit"); break;
            case "enter": Contact(words, "OnTriggerEnter"); break;
            case "look": Look(words[1]); break;
            case "wait":
                // The wait covers round(seconds / 0.02) frames, and the loop runs one fewer
                // because Step adds the last one. For example, "wait 1" gives 49 frames here plus
                // 1 in Step, which is 1.00 s, while "wait 0.02" loops zero times.
                for (int i = 1; i < Math.Round(double.Parse(words[1]) / 0.02); i++)
                    Engine.Frame(0.02f);
                break;
            default: Console.WriteLine("unknown action"); break;
        }
        // After a quit no frame is run and no status line is printed.
        if (running) Step();
    }

    static void Step()
    {
        Engine.Frame(0.02f);
        // Hidden panels drop out because only objects active in the hierarchy count. Texts appear
        // in creation order, so the line reads Temps, Vies and then TonTemps.
        var texts = Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Text>()).Where(t => t != null);
        Console.WriteLine($"t={Time.time:F2} {StateMachine.instance.state}" + string.Concat(texts.Select(t => " | " + t.text)));
    }

    // A button calls its handler only while its panel is on screen.
    static void Click(string button)
    {
        // Each button is tied to the panel that must be showing and to its handler name. An
        // unknown button gets no panel, so no object is found and it is reported as not on screen.
        var (panel, handler) = button switch
        {
            "Play" => ("Menu", "OnClickPlay"),
            "Quit" => ("Menu", "OnClickQuit"),
            "Menu" => ("Lose", "OnClickButtonMenu"),
            "Score" => ("Win", "OnClickButtonScore"),
            _ => (null, null)
        };
        // The Menu panel's handlers are sent to the Canvas, which holds the StateMachine. Other
        // buttons message their own panel, and SendMessage reaches each script there that has the
        // method.
        var shown = GameObject.Find(panel);
        if (shown == null)
            Console.WriteLine($"no button {button} on screen");
        else
            (panel == "Menu" ? GameObject.Find("Canvas") : shown).SendMessage(handler, null);
    }

    // Both get the message, each given the other, as physics does.
    static void Contact(string[] words, string message)
    {
        var a = Hit(words[1]);
        // With one name given, the other party is the Player.
        var b = Hit(words.Length > 2 ? words[2] : "Player");
        // Hit has already reported the missing name, so nothing is sent.
        if (a == null || b == null) return;
        // Trigger messages carry the other Collider, while collision messages carry a new
        // Collision that holds the other GameObject.
        void Send(Collider to, Collider other) =>
            to.gameObject.SendMessage(message, message == "OnTriggerEnter" ? other : new Collision { gameObject = other.gameObject });
        Send(a, b);
        Send(b, a);
    }

    static Collider Hit(string name)
    {
        // Find skips inactive objects, and destroyed objects have left the list, so both count as
        // missing.
        var hit = GameObject.Find(name)?.GetComponent<Collider>();
        if (hit == null) Console.WriteLine($"no object named {name}");
        return hit;
    }

    static void Look(string name)
    {
        // Unlike Find, this search also covers inactive objects and lists every object sharing the
        // name.
        var found = Engine.objects.Where(g => g.name == name).ToList();
        if (found.Count == 0) Console.WriteLine($"no {name}");
        foreach (var t in found.Select(g => g.transform))
            Console.WriteLine($"{name} {Show(t.position)} rot {Show(t.eulerAngles)}" + (t.parent == null ? "" : " in " + t.parent.gameObject.name));
    }

    // Two decimals at most; adding 0 turns -0 into 0.
    static string Show(Vector3 v) => "(" + string.Join(", ", new[] { v.x, v.y, v.z }.Select(f => MathF.Round(f, 2) + 0)) + ")";

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var made = new GameObject(name);
        // The position is set before parenting, and SetParent keeps the world pose, so x, y and z
        // are world coordinates. Pivot1 at (-2, 8, 42) under the trap at (0, 0, 42) ends with
        // local (-2, 8, 0).
        made.transform.position = new Vector3(x, y, z);
        made.transform.SetParent(parent?.transform);
        return made;
    }

    // A level object along z, with a Collider to be touched.
    static GameObject Solid(string name, float z, float y = 0, string tag = null)
    {
        var made = Make(name, null, 0, y, z);
        made.tag = tag;
        made.AddComponent<Collider>();
        return made;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void Scene1()
    {
        // Creation order sets the order of Awake and Update and of the status line texts, and the
        // Canvas with its StateMachine comes first.
        var canvas = Make("Canvas");
        var machine = canvas.AddComponent<StateMachine>();
        machine.guiMenu = Make("Menu", canvas);
        machine.guiGame = Make("Game", canvas);
        machine.guiWin = Make("Win", canvas);
        machine.guiLose = Make("Lose", canvas);
        var game = machine.guiGame.AddComponent<StateGame>();
        machine.guiGame.AddComponent<AudioSource>().clip = Clip("musique");
        game.textTemps = Make("Temps", machine.guiGame).AddComponent<Text>();
        game.textVies = Make("Vies", machine.guiGame).AddComponent<Text>();
        var tonTemps = Make("TonTemps", machine.guiWin).AddComponent<Text>();
        machine.guiWin.AddComponent<StateWin>().textTemps = tonTemps;
        machine.guiLose.AddComponent<StateLose>();

        var checkPoints = new Transform[6];
        for (int i = 0; i < checkPoints.Length; i++)
        {
            // The checkpoints sit at x 0 and y 1 along z = 0, 10, … 50, so CheckPoint2 is at (0,
            // 1, 20).
            var point = Solid("CheckPoint" + i, 10 * i, 1);
            point.AddComponent<CheckPoint>();
            point.AddComponent<AudioSource>().clip = Clip("checkpoint");
            checkPoints[i] = point.transform;
        }
        // The Player starts on CheckPoint0's spot, (0, 1, 0).
        var player = Solid("Player", 0, 1, "Player");
        var controller = player.AddComponent<GameController>();
        player.AddComponent<AudioSource>();
        controller.sonMort = Clip("mort");
        controller.checkPoints = checkPoints;
        Make("Camera").AddComponent<Camera>().Perso = player;

        Solid("Sol", 25, -5, "Sol");
        Solid("Coin1", 5, 1, "coin");
        Solid("Coin2", 15, 1, "coin");
        var moove = Solid("PlatMoove", 12).AddComponent<Plat_Moove>();
        (moove.positionxmin, moove.positionxmax) = (-3, 3);
        var upDown = Solid("PlatUpDown", 22).AddComponent<Plat_Moove_Up_Down>();
        (upDown.positionymin, upDown.positionymax) = (0, 4);
        var fall = Solid("PlatFall", 27);
        fall.AddComponent<PlatFall>();
        // A kinematic body is left alone by the frame's gravity until isKinematic is cleared.
        fall.AddComponent<Rigidbody>().isKinematic = true;
        Solid("Pendule", 32, 5).AddComponent<Pendule>();
        Solid("Tourniquet", 37).AddComponent<Tourniquet>();
        var trap = Solid("BouleDeNeige", 42);
        var boule = trap.AddComponent<Boule_de_neige>();
        boule.bouleNeige = Make("BouleNeige", null, 0, -100);
        // The three pivots stand 8 above the trap at x = -2, 0 and 2.
        boule.pivot = Make("Pivot1", trap, -2, 8, 42).transform;
        boule.pivot2 = Make("Pivot2", trap, 0, 8, 42).transform;
        boule.pivot3 = Make("Pivot3", trap, 2, 8, 42).transform;
        // The finish line carries a second StateWin that writes to the same TonTemps text as the
        // Win panel.
        Solid("Arrivee", 55).AddComponent<StateWin>().textTemps = tonTemps;
    }
}
