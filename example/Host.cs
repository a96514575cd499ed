// The host: plays Unity's part. It builds the game's three scenes in code, runs the frames through
// the engine stand-in and takes the player's commands, one a line, from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Host wires the engine in two steps: Start gives Engine the scene names and the Build callback,
/// and Run turns each input line into frames, button calls or key states. Engine then calls back
/// into Build on every load, whether Host or a script asked for it.
/// </summary>
public static class Host
{
    // Stop i stands where Stop1 spawns the civilians of level i + 1; its Cube S2 stands DropOff
    // beside it, and the station Station beyond that.
    public static readonly Vector3[] Stops =
    {
        new Vector3(780, 100, 874), new Vector3(721, 100, 701), new Vector3(591, 100, 516),
        new Vector3(346, 100, 471), new Vector3(231, 100, 644), new Vector3(132, 100, 874),
        new Vector3(390, 100, 1061), new Vector3(538, 100, 1242), new Vector3(762, 100, 1227),
        new Vector3(778, 100, 1063)
    };
    public static readonly Vector3 DropOff = new Vector3(40, 0, 0);
    public static readonly Vector3 Station = new Vector3(0, 0, 12);
    /// <summary>
    /// The cave trigger position is absolute, unlike DropOff and Station, which are offsets added
    /// to a stop's position.
    /// </summary>
    public static readonly Vector3 Cave = new Vector3(600, 100, 300);

    /// <summary>
    /// The loop ends when a script calls Application.Quit, which sets Engine.quit, or when input
    /// runs out. Engine.Call already catches exceptions thrown inside scripts, so the catch here
    /// handles the host's own failures. Examples are "drive 1 2" with a coordinate missing, or a
    /// bad number. The game then keeps running with the next line.
    /// </summary>
    static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("cannot do '" + line + "' here: " + e.Message);
            }
        }
    }

    // A new start of the game: nothing stored, time running, the menu scene.
    public static void Start()
    {
        // Engine.prefs is where PlayerPrefs keeps its values, so clearing it forgets everything
        // scripts stored with SetInt.
        Engine.prefs.Clear();
        Engine.quit = false;
        // Time.deltaTime is the fixed step times timeScale, and game time for Invoke advances by
        // it. A scale left at 0 would make "wait" run frames in which no game time passes.
        Time.timeScale = 1;
        // Static fields outlive scene loads, so they are reset here along with the rest.
        EndingScreen.fail = EndingScreen.win = false;
        // The order matters because Application.loadedLevel and LoadLevel(int) index this array: 0
        // is PlayScreen, 1 Main and 2 EndingScreen.
        Engine.scenes = new[] { "PlayScreen", "Main", "EndingScreen" };
        // The builder must be in place before Load, which calls it.
        Engine.build = Build;
        Engine.Load("PlayScreen");
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Parsing with the invariant culture reads "1.5" the same in every locale.
        Func<int, float> number = i => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words.FirstOrDefault())
        {
            case "wait":
                // The frame count is S divided by the step of 1/30 s, rounded. "wait 2" runs 60
                // frames, while "wait 0.01" rounds 0.3 down to 0 and runs none. The loop stops
                // early once a script quits.
                for (int frames = (int)Math.Round(number(1) / Engine.step); frames > 0 && !Engine.quit; frames--)
                {
                    Engine.Frame();
                }
                break;
            case "click":
                // Buttons are matched by object name among the pressable ones only. "Yes" on a
                // disabled QuitCanvas is therefore not found, and where two pressable buttons
                // share a name, the first in Engine.All order is used.
                var button = Buttons().FirstOrDefault(b => b.gameObject.name == words[1]);
                if (button == null)
                {
                    Console.WriteLine("no button " + words[1] + " to press");
                    break;
                }
                button.onClick();
                // The frame after the click lets Start and Update see the change, and a LoadLevel
                // asked for in the handler takes effect at that frame's end.
                Engine.Frame();
                break;
            case "key":
                // The key is held for one frame, so Input.GetKey sees it, and then released for
                // the next, so GetKeyUp sees it. "key escape" matches KeyCode.Escape because
                // GetKeyUp lowercases the enum name.
                Engine.held.Add(words[1]);
                Engine.Frame();
                Engine.held.Remove(words[1]);
                Engine.released.Add(words[1]);
                Engine.Frame();
                Engine.released.Remove(words[1]);
                break;
            case "drive":
                // This moves the earliest-activated active object tagged Player; MovePosition
                // keeps any frozen axes. The frame after it lets Triggers notice new overlaps at
                // the new place.
                GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().MovePosition(new Vector3(number(1), number(2), number(3)));
                Engine.Frame();
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("commands: wait S, click NAME, key escape, drive X Y Z, show");
                break;
        }
    }

    // The buttons a player can press: active, interactable and on an enabled canvas.
    static Button[] Buttons()
    {
        // CanvasOf walks up from each button to the nearest Canvas, and the button counts only
        // while that canvas is enabled.
        return Engine.All().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Button>())
            .Where(b => b != null && b.interactable && CanvasOf(b.transform).enabled).ToArray();
    }

    static Canvas CanvasOf(Transform t)
    {
        // The walk goes up through parents until one has a Canvas. Btn always parents a button to
        // a canvas object, so buttons built here end the walk one step up.
        return t.GetComponent<Canvas>() ?? CanvasOf(t.parent);
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.scene);
        // Only root objects are listed, each with its active subtree. Plain objects print with
        // their tag and world position, and enabled canvases print their children's names and any
        // Text. Disabled canvases are left out.
        foreach (var g in Engine.roots.Where(g => g.activeInHierarchy))
        {
            var canvas = g.GetComponent<Canvas>();
            if (canvas == null)
            {
                Console.WriteLine("  " + string.Join(", ", Engine.Tree(g).Where(o => o.activeInHierarchy).Select(o => o.name + " [" + o.tag + "] " + o.transform.position)));
            }
            else if (canvas.enabled)
            {
                Console.WriteLine("  canvas " + string.Join(", ", Engine.Tree(g).Where(o => o.activeInHierarchy).Select(o => o.name + (o.GetComponent<Text>() != null ? " " + o.GetComponent<Text>().text : ""))));
            }
        }
        Console.WriteLine("buttons: " + string.Join(", ", Buttons().Select(b => b.gameObject.name)));
        Console.WriteLine("prefs: " + string.Join(", ", Engine.prefs.Select(p => p.Key + "=" + p.Value)));
    }

    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        // The implicit bool makes a destroyed parent count as none. Only parentless objects join
        // Engine.roots, which is what All, Show and Load walk.
        if (parent)
        {
            g.transform.parent = parent.transform;
        }
        else
        {
            Engine.roots.Add(g);
        }
        // SetActive calls Engine.Wake, but during Build Engine.loading is set. Awake therefore
        // waits until Load wakes the finished scene.
        g.SetActive(active);
        return g;
    }

    static GameObject At(GameObject g, Vector3 position)
    {
        // This sets the world position. Transform.position stores it relative to the parent, so
        // Cube S2 of stop 0 lands at (820, 100, 874) with a local offset of (40, 0, 0).
        g.transform.position = position;
        return g;
    }

    static GameObject Btn(string name, Canvas canvas, Action onClick, bool interactable = true)
    {
        var g = Obj(name, canvas.gameObject);
        var b = g.AddComponent<Button>();
        b.onClick = onClick;
        b.interactable = interactable;
        return g;
    }

    static Canvas Canv(string name, bool enabled)
    {
        var c = Obj(name).AddComponent<Canvas>();
        c.enabled = enabled;
        return c;
    }

    static T Box<T>(GameObject g, float size) where T : Component, new()
    {
        // The collider is a cube of the given side. Two boxes touch when every axis difference is
        // below half the sum of their sides: a bus of 2 and a stop cube of 16 touch within 9
        // units.
        g.AddComponent<BoxCollider>().size = Vector3.one * size;
        return g.AddComponent<T>();
    }

    // A prefab stays out of the scene until Instantiate clones it in.
    static GameObject Prefab(string name, string tag)
    {
        // This is built with new GameObject rather than Obj, so it is never in roots. It gets no
        // Awake, Update or trigger until Instantiate clones it, components and children, into the
        // scene.
        var g = new GameObject(name) { tag = tag };
        g.AddComponent<BoxCollider>();
        g.AddComponent<Animator>();
        return g;
    }

    static void Build(string scene)
    {
        // Build runs inside Engine.Load with loading set, so no script wakes until every object of
        // the scene exists.
        if (scene == "PlayScreen")
        {
            var menu = Obj("Menu");
            var ps = menu.AddComponent<PlayScreen>();
            var ls = menu.AddComponent<LevelSetting>();
            var bs = menu.AddComponent<Bus_Selection>();
            // One AudioSource is shared by all three menu scripts.
            ps.button = ls.button = bs.button = menu.AddComponent<AudioSource>();
            // Only LoadingCanvas starts enabled. No button on the other canvases can be pressed
            // until their canvas is enabled.
            ps.LoadingCanvas = ls.loadingScreen = Canv("LoadingCanvas", true);
            ps.StartCanvas = Canv("StartCanvas", false);
            ps.LevelCanvas = ls.LevelCanvas = Canv("LevelCanvas", false);
            ps.QuitCanvas = Canv("QuitCanvas", false);
            ps.BusCanvas = ls.MessageScreen = Canv("BusCanvas", false);
            Btn("Play", ps.StartCanvas, ps.play);
            Btn("MoreGames", ps.StartCanvas, ps.MoreGames);
            Btn("Sound", ps.StartCanvas, ps.soud);
            ps.soundon = Obj("SoundOn", ps.StartCanvas.gameObject);
            ps.soundoff = Obj("SoundOff", ps.StartCanvas.gameObject);
            Action[] levels = { ls.level1, ls.level2, ls.level3, ls.level4, ls.level5, ls.level6, ls.level7, ls.level8, ls.level9, ls.level10 };
            ls.btn = new GameObject[9];
            ls.loc = new GameObject[9];
            // Only Level1 starts interactable. Level i + 1 and its lock go to index i - 1, so
            // btn[0] is Level2 and loc[8] is Lock10.
            Btn("Level1", ps.LevelCanvas, levels[0]);
            for (int i = 1; i < 10; i++)
            {
                ls.btn[i - 1] = Btn("Level" + (i + 1), ps.LevelCanvas, levels[i], false);
                ls.loc[i - 1] = Obj("Lock" + (i + 1), ps.LevelCanvas.gameObject);
            }
            Btn("Back", ps.LevelCanvas, ps.backBtn);
            Btn("Yes", ps.QuitCanvas, ps.YesBtn);
            Btn("No", ps.QuitCanvas, ps.NoBtn);
            Btn("left", ps.BusCanvas, bs.left);
            Btn("Right", ps.BusCanvas, bs.Right);
            bs.Selectbutton = Btn("Select", ps.BusCanvas, bs.BusSelect);
            bs.loading = Obj("Loading", ps.BusCanvas.gameObject);
            bs.bus = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                // Each shown bus is a root, so Show lists it with its position. Its wheel sits
                // under an axle, two levels down.
                bs.bus[i] = Obj("ShownBus" + i);
                bs.bus[i].AddComponent<PAthFollow>();
                bs.bus[i].AddComponent<Bus_Move>();
                Obj("Wheel", Obj("Axle", bs.bus[i])).AddComponent<busRot>();
            }
        }
        else if (scene == "Main")
        {
            var gc = Obj("GameControl").AddComponent<Game_Control>();
            var buses = new[] { "BusGreen", "BusRed", "BusBlue" }.Select(name =>
            {
                // The buses are built with new GameObject, like prefabs, so they stay out of
                // roots. "drive" finds only a Player copy that has entered the scene.
                var bus = new GameObject(name) { tag = "Player" };
                bus.AddComponent<Rigidbody>();
                Box<Bus_Control>(bus, 2);
                return bus;
            }).ToArray();
            gc.busGreen = buses[0];
            gc.busRed = buses[1];
            gc.BusBlue = buses[2];
            GameObject civilian = Prefab("Civilian", "Female"), civilian1 = Prefab("Civilian1", "Female");
            GameObject passenger = Prefab("Passenger", "back"), passenger1 = Prefab("Passenger1", "back");
            gc.BusStop = new GameObject[10];
            for (int i = 0; i < 10; i++)
            {
                // The stops start inactive, and their cubes and stations with them. Triggers skips
                // their colliders until a stop is activated. Cube S1 keeps local position zero, so
                // it stands at the stop itself.
                var stop = gc.BusStop[i] = At(Obj("BusStop" + i, null, "B1", false), Stops[i]);
                var s1 = Obj("Cube S1", stop);
                s1.AddComponent<MeshRenderer>();
                var pickup = Box<Stop1>(s1, 16);
                pickup.civilian = civilian;
                pickup.civilian1 = civilian1;
                var s2 = At(Obj("Cube S2", stop), Stops[i] + DropOff);
                s2.AddComponent<MeshRenderer>();
                var dropOff = Box<Stop2>(s2, 16);
                dropOff.civilian = passenger;
                dropOff.civilian1 = passenger1;
                // The station's world position is Stops[i] + (40, 0, 12), with a box of side 4.
                dropOff.station = At(Obj("Station", s2), Stops[i] + DropOff + Station);
                Box<Station>(dropOff.station, 4);
            }
            var cam = At(Obj("MainCamera", null, "MainCamera"), new Vector3(700, 130, 1000));
            var intro = cam.AddComponent<path_follower>();
            intro.speed = 10;
            intro.path = new[] { At(Obj("Waypoint1"), new Vector3(700, 130, 1010)).transform, At(Obj("Waypoint2"), new Vector3(700, 130, 1020)).transform };
            // On MainCamera both stop views start off, while LeftCam starts with RCCCarCamera
            // enabled.
            cam.AddComponent<RCCCarCamera>().enabled = false;
            cam.AddComponent<Toview>().enabled = false;
            var left = Obj("LeftCam", null, "leftcam");
            left.AddComponent<RCCCarCamera>();
            left.AddComponent<Toview>().enabled = false;
            var pause = Obj("Pause");
            var pm = pause.AddComponent<PauseSetting>();
            pm.button = pause.AddComponent<AudioSource>();
            pm.RCCCanvas = Canv("RCCCanvas", true);
            pm.pauseCanvas = Canv("PauseCanvas", false);
            pm.QuitCanvas = Canv("QuitCanvas", false);
            gc.timing = Obj("Timer", pm.RCCCanvas.gameObject).AddComponent<Text>();
            gc.timing.text = "02:00";
            Btn("Pause", pm.RCCCanvas, pm.pause);
            Btn("Resume", pm.pauseCanvas, pm.Resume);
            Btn("Restart", pm.pauseCanvas, pm.Restart);
            Btn("MainMenu", pm.pauseCanvas, pm.MainMenu);
            Btn("StartApp", pm.pauseCanvas, pause.AddComponent<startapp>().Show_Startapp);
            Btn("Yes", pm.QuitCanvas, pm.YesBtn);
            Btn("No", pm.QuitCanvas, pm.NoBtn);
            Box<Cave_Light>(At(Obj("Cave"), Cave), 16);
            // The light is found by its tag and starts disabled.
            Obj("CaveLight", null, "Light").AddComponent<Light>().enabled = false;
        }
        else if (scene == "EndingScreen")
        {
            var ending = Obj("Ending");
            var es = ending.AddComponent<EndingScreen>();
            es.button = ending.AddComponent<AudioSource>();
            ending.AddComponent<UnityAdsFunc>();
            ending.AddComponent<StartAppBackPlugin>();
            var canvas = Canv("EndCanvas", true);
            es.tryBtn = Btn("TryAgain", canvas, es.TryAgain);
            es.nextBtn = Btn("Next", canvas, es.NextLevel);
            Btn("MainMenu", canvas, es.MainMenu);
            es.imageFailed = Obj("Failed", canvas.gameObject);
            es.imageComplete = Obj("Complete", canvas.gameObject);
            // Of the ending images, only LoadImage starts inactive.
            es.loadImage = Obj("LoadImage", canvas.gameObject, "Untagged", false);
            es.loading = Obj("Loading", canvas.gameObject);
        }
    }
}
