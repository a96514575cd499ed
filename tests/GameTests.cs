/*
 * Drives the game headlessly through a static host and engine: each test resets the host, sets any
 * saved preferences, then feeds text commands (wait seconds, click a named button, press a key, or
 * drive the player bus to a point) and checks canvases, scene names, preferences and objects.
 * Helpers build those commands, look objects up by name or tag, and capture console output where
 * ads or links are printed instead of shown. Tests that load Main directly seed LevelNumber and
 * BusNumber first, because the level reads them when it loads.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays through the host as a player would: typed waits, clicks, keys and driving.
public class GameTests
{
    /// <summary>
    /// Runs the commands in order, so later ones see the state earlier ones left.
    /// </summary>
    static void Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            Host.Run(command);
        }
    }

    static GameObject Find(string name)
    {
        // Yields null for an unknown name, so the helpers that read components from it throw
        // rather than return false.
        return Engine.All().FirstOrDefault(g => g.name == name);
    }

    static bool On(string canvas)
    {
        return Find(canvas).GetComponent<Canvas>().enabled;
    }

    static T Cam<T>(string tag) where T : Behaviour
    {
        return GameObject.FindGameObjectWithTag(tag).GetComponent<T>();
    }

    // Both cameras on Toview (a stop's view) or on RCCCarCamera.
    static void StopView(bool on)
    {
        foreach (var tag in new[] { "MainCamera", "leftcam" })
        {
            Assert.Equal(!on, Cam<RCCCarCamera>(tag).enabled);
            Assert.Equal(on, Cam<Toview>(tag).enabled);
        }
    }

    static GameObject Bus()
    {
        return GameObject.FindGameObjectWithTag("Player");
    }

    static int Tagged(string tag)
    {
        return Engine.All().Count(g => g.tag == tag);
    }

    /// <summary>
    /// Adds 1 to y so the bus is put just above the point. Tests that type "drive" themselves give
    /// the raw height, as the fall tests do.
    /// </summary>
    static void Drive(Vector3 to)
    {
        Do(FormattableString.Invariant($"drive {to.x} {to.y + 1} {to.z}"));
    }

    /// <summary>
    /// Captures whatever the commands print. The old writer is restored in finally, so a command
    /// that throws does not leave later tests writing into this buffer.
    /// </summary>
    static string Output(params string[] commands)
    {
        var printed = new StringWriter();
        var console = Console.Out;
        Console.SetOut(printed);
        try
        {
            Do(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    // The menu to the bus canvas with the first level chosen.
    static void ToBusCanvas()
    {
        // Eight seconds covers the loading screen, after which Play and Level1 lead to the bus
        // canvas.
        Do("wait 8", "click Play", "click Level1");
    }

    // Main as the bus selection loads it.
    static void Level(int level, int bus = 0)
    {
        // Resets the host before setting preferences, so values from an earlier test cannot leak
        // in. Main is then loaded directly, skipping the menu and the four-second bus loading
        // delay.
        Host.Start();
        PlayerPrefs.SetInt("LevelNumber", level);
        PlayerPrefs.SetInt("BusNumber", bus);
        Engine.Load("Main");
    }

    static void Pickup(int level)
    {
        Level(level);
        // The first stop of a level is index level - 1. The bus is placed 6 units along negative x
        // from it, which starts the pickup. The ten-second wait lets all four civilians board and
        // the car be freed.
        Drive(Host.Stops[level - 1] + new Vector3(-6, 0, 0));
        Do("wait 10");
    }

    static void DropOff(int level)
    {
        // The second stop is level % 10, so level 10 drops off at stop 0, matching the stops shown
        // at level start.
        Drive(Host.Stops[level % 10] + Host.DropOff);
    }

    [Fact]
    public void Menu_LoadingFor8Seconds_ThenStartMenu_PlayAndBack()
    {
        Host.Start();
        // At 7.9 seconds the loading canvas is still up; the next 0.2 seconds cross the
        // eight-second mark.
        Do("wait 7.9");
        Assert.True(On("LoadingCanvas"));
        Assert.False(On("StartCanvas"));
        Do("wait 0.2");
        Assert.False(On("LoadingCanvas"));
        Assert.True(On("StartCanvas"));
        Do("click Play");
        Assert.True(On("LevelCanvas"));
        Assert.False(On("StartCanvas"));
        Do("click Back");
        Assert.True(On("StartCanvas"));
        Assert.False(On("LevelCanvas"));
    }

    [Fact]
    public void QuitPrompt_EscapeShowsOnlyIt_NoReturns_YesQuits()
    {
        Host.Start();
        Do("wait 8", "key escape");
        // GetComponent returns null on objects without a Canvas, and null is not equal to true, so
        // such objects drop out and only enabled canvases are listed.
        Assert.Equal(new[] { "QuitCanvas" }, Engine.All().Where(g => g.GetComponent<Canvas>()?.enabled == true).Select(g => g.name));
        Do("click No");
        Assert.True(On("StartCanvas"));
        Assert.False(On("QuitCanvas"));
        Do("key escape", "click Yes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Sound_FlipsSettingAndIcons_ClicksPlayOnlyWhileOn()
    {
        Host.Start();
        Do("wait 8");
        var click = Find("Menu").GetComponent<AudioSource>();
        // The click sound plays because sound was on when the button was pressed. Afterwards
        // SoundOnOff 1 goes with the SoundOff icon.
        Do("click Sound");
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOnOff"));
        Assert.False(Find("SoundOn").activeSelf);
        Assert.True(Find("SoundOff").activeSelf);
        Assert.True(click.isPlaying);
        // Cleared by hand so the next check shows that clicks while sound is off start nothing.
        click.isPlaying = false;
        Do("click Play", "click Back", "click Sound");
        Assert.False(click.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOnOff"));
        Assert.True(Find("SoundOn").activeSelf);
        Assert.False(Find("SoundOff").activeSelf);
        Do("click Play");
        Assert.True(click.isPlaying);
    }

    [Fact]
    public void MoreGames_OpensTheStorePage()
    {
        Host.Start();
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.game", Output("wait 8", "click MoreGames"));
    }

    [Fact]
    public void LevelSelect_UnlocksUpToLevelNumber_LevelButtonStoresItAndShowsBusCanvas()
    {
        Host.Start();
        // LevelNumber 3 makes the level canvas copy it into lockNumb and unlock buttons up to
        // Level3.
        PlayerPrefs.SetInt("LevelNumber", 3);
        Do("wait 8", "click Play");
        Assert.Equal(3, PlayerPrefs.GetInt("lockNumb"));
        Assert.True(Find("Level3").GetComponent<Button>().interactable);
        Assert.False(Find("Lock3").activeSelf);
        Assert.False(Find("Level4").GetComponent<Button>().interactable);
        Assert.True(Find("Lock4").activeSelf);
        Do("click Level3");
        Assert.Equal(3, PlayerPrefs.GetInt("LevelNumber"));
        Assert.True(On("BusCanvas"));
        Assert.False(On("LevelCanvas"));
    }

    [Fact]
    public void LevelSelect_LockNumbIsNeverLowered()
    {
        Host.Start();
        PlayerPrefs.SetInt("lockNumb", 6);
        PlayerPrefs.SetInt("LevelNumber", 2);
        // A short wait lets the menu run once. With LevelNumber below the stored lockNumb,
        // lockNumb keeps 6.
        Do("wait 0.1");
        Assert.Equal(6, PlayerPrefs.GetInt("lockNumb"));
        Assert.True(Find("Level6").GetComponent<Button>().interactable);
        Assert.False(Find("Level7").GetComponent<Button>().interactable);
    }

    [Fact]
    public void BusSelection_StepsThroughBuses_SelectStoresBusAndLoadsMainAfter4Seconds()
    {
        Host.Start();
        PlayerPrefs.SetInt("lockNumb", 3);
        ToBusCanvas();
        Assert.True(Find("Select").activeSelf);
        // lockNumb 3 is enough for bus 1 but not bus 2, so Select hides on ShownBus2 and comes
        // back after one Right.
        Do("click left", "click left", "click left");
        Assert.True(Find("ShownBus2").activeSelf);
        Assert.False(Find("Select").activeSelf);
        Do("click Right");
        Assert.True(Find("ShownBus1").activeSelf);
        Assert.False(Find("ShownBus2").activeSelf);
        Do("click Select");
        Assert.Equal(1, PlayerPrefs.GetInt("BusNumber"));
        Assert.True(Find("Loading").activeSelf);
        // The switch to Main happens between 3.9 and 4.0 seconds after Select.
        Do("wait 3.9");
        Assert.Equal("PlayScreen", Engine.scene);
        Do("wait 0.1");
        Assert.Equal("Main", Engine.scene);
        // Bus 1 spawns as BusRed, in line with the spawn-name table in the level start test.
        Assert.Equal("BusRed(Clone)", Bus().name);
    }

    [Fact]
    public void BusSelection_Bus1NeedsLockNumb3_Bus2Needs6()
    {
        Host.Start();
        PlayerPrefs.SetInt("lockNumb", 2);
        ToBusCanvas();
        Do("click left");
        Assert.False(Find("Select").activeSelf);
        PlayerPrefs.SetInt("lockNumb", 5);
        Do("click left");
        Assert.False(Find("Select").activeSelf);
        PlayerPrefs.SetInt("lockNumb", 6);
        // Nothing is clicked after lockNumb becomes 6, so the Select button's state is evaluated
        // again without a click.
        Do("wait 0.1");
        Assert.True(Find("Select").activeSelf);
    }

    [Fact]
    public void LevelStart_SpawnsChosenBusAtStartPoint_ShowsTheLevelsTwoStops()
    {
        float[,] starts = { { 750, 1032 }, { 770, 885 }, { 727, 729 }, { 640, 541 }, { 415, 455 }, { 294, 625 }, { 189, 754 }, { 383, 972 }, { 474, 1166 }, { 696, 1333 } };
        for (int level = 1; level <= 10; level++)
        {
            // level % 3 cycles the bus: for example, level 1 gets bus 1, BusRed at height 103, and
            // level 3 gets bus 0, BusGreen at height 101.
            Level(level, level % 3);
            Assert.Equal(new[] { "BusGreen", "BusRed", "BusBlue" }[level % 3] + "(Clone)", Bus().name);
            Assert.Equal(new Vector3(starts[level - 1, 0], level % 3 == 1 ? 103 : 101, starts[level - 1, 1]), Bus().transform.position);
            // Exactly two B1 stops are active, BusStop(level - 1) and BusStop(level % 10). For
            // level 10 these are BusStop9 and BusStop0.
            Assert.Equal(new[] { "BusStop" + (level - 1), "BusStop" + level % 10 }.OrderBy(n => n), Engine.All().Where(g => g.tag == "B1" && g.activeSelf).Select(g => g.name).OrderBy(n => n));
            // The pickup stop shows its Cube S1 marker, and the drop-off stop shows its Cube S2
            // marker.
            Assert.False(Find("BusStop" + (level - 1)).transform.FindChild("Cube S2").gameObject.activeSelf);
            Assert.True(Find("BusStop" + (level - 1)).transform.FindChild("Cube S1").gameObject.activeSelf);
            Assert.False(Find("BusStop" + level % 10).transform.FindChild("Cube S1").gameObject.activeSelf);
            Assert.True(Find("BusStop" + level % 10).transform.FindChild("Cube S2").gameObject.activeSelf);
        }
    }

    [Fact]
    public void LevelStart_LevelNumberOutside1To10_SpawnsNothing()
    {
        // With LevelNumber 0 neither a bus nor any B1 stop is spawned.
        Level(0);
        Assert.Null(Bus());
        Assert.Null(GameObject.FindGameObjectWithTag("B1"));
    }

    [Fact]
    public void Countdown_CountsDownFrom2Minutes_FailsAtZero()
    {
        Level(1);
        var timer = Find("Timer").GetComponent<Text>();
        Assert.Equal("02:00", timer.text);
        Do("wait 0.5");
        // The display drops the fraction: after 0.5 s, 119.5 s remain and the timer shows 01:59;
        // after 45.1 s, 74.9 s remain and it shows 01:14.
        Assert.Equal("01:59", timer.text);
        Do("wait 44.6");
        Assert.Equal("01:14", timer.text);
        Do("wait 74.4");
        Assert.Equal("00:00", timer.text);
        // At 119.5 s the display already reads 00:00, but the failure comes only after the full
        // two minutes.
        Assert.Equal("Main", Engine.scene);
        Do("wait 1");
        Assert.Equal("EndingScreen", Engine.scene);
        Assert.True(Find("TryAgain").activeSelf);
        Assert.False(Find("Next").activeSelf);
    }

    [Fact]
    public void FallingBelow96_FailsTheRun()
    {
        Level(1);
        // A height of exactly 96 is not a failure; only a height below it is.
        Do("drive 750 96 1032");
        Assert.Equal("Main", Engine.scene);
        Do("drive 750 95.9 1032");
        Assert.Equal("EndingScreen", Engine.scene);
        Assert.Equal(0, PlayerPrefs.GetInt("winorretry"));
        Assert.True(Find("TryAgain").activeSelf);
    }

    [Fact]
    public void Pickup_HoldsCar_SwitchesCameras_FourCiviliansBoard_FourthFreesCar()
    {
        Level(1);
        var held = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        Drive(Host.Stops[0] + new Vector3(-6, 0, 0));
        Assert.Equal(held, Bus().GetComponent<Rigidbody>().constraints);
        StopView(true);
        // While the car is held, a drive command leaves the bus where it stands.
        Do("drive 700 101 800");
        Assert.Equal(new Vector3(774, 101, 874), Bus().transform.position);
        Do("wait 6.9");
        // At 6.9 s one of the four civilians is still walking, so the car stays held; by 10 s all
        // have boarded and the constraints are cleared.
        Assert.Equal(1, Tagged("Female"));
        Assert.Equal(held, Bus().GetComponent<Rigidbody>().constraints);
        Do("wait 3.1");
        Assert.Equal(0, Tagged("Female"));
        Assert.Equal(RigidbodyConstraints.None, Bus().GetComponent<Rigidbody>().constraints);
        StopView(false);
    }

    [Fact]
    public void DropOff_AfterPickup_HoldsCar_FourPassengersWalkToStation()
    {
        Pickup(1);
        DropOff(1);
        // Four passengers tagged "back" appear, and the car is held again with the stop cameras
        // on.
        Assert.Equal(4, Tagged("back"));
        StopView(true);
        Assert.True(Bus().GetComponent<Rigidbody>().constraints.HasFlag(RigidbodyConstraints.FreezePositionX));
        // The walk target is the second stop plus the drop-off and station offsets. The first
        // passenger must get closer to it within a second.
        var station = Host.Stops[1] + Host.DropOff + Host.Station;
        var before = Vector3.Distance(Find("Passenger(Clone)").transform.position, station);
        Do("wait 1");
        Assert.True(Vector3.Distance(Find("Passenger(Clone)").transform.position, station) < before);
    }

    [Fact]
    public void DropOff_BeforePickup_StaysQuiet()
    {
        Level(1);
        // Driving to the drop-off before any pickup starts neither the drop-off nor the stop
        // cameras.
        DropOff(1);
        Assert.Equal(0, Tagged("back"));
        Assert.False(Cam<Toview>("MainCamera").enabled);
        Assert.False(Cam<Toview>("leftcam").enabled);
        Assert.Equal(RigidbodyConstraints.None, Bus().GetComponent<Rigidbody>().constraints);
    }

    [Fact]
    public void Station_PassengerArriving_WinsToEndingScreenWithNextLevel()
    {
        Pickup(1);
        DropOff(1);
        // Eight seconds is enough for a passenger to reach the station, which counts as a win and
        // advances LevelNumber from 1 to 2.
        Do("wait 8");
        Assert.Equal("EndingScreen", Engine.scene);
        Assert.True(Find("Next").activeSelf);
        Assert.False(Find("TryAgain").activeSelf);
        Assert.True(Find("Complete").activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelNumber"));
    }

    [Fact]
    public void Station_Level10_GoesBackToTheMenu()
    {
        Pickup(10);
        DropOff(10);
        Do("wait 8");
        // On level 10 a win loads the menu scene and LevelNumber stays at 10.
        Assert.Equal("PlayScreen", Engine.scene);
        Assert.Equal(10, PlayerPrefs.GetInt("LevelNumber"));
    }

    [Fact]
    public void EndingScreen_RetriesAfter3Seconds_ButtonsLeadOn()
    {
        Level(1);
        // A height below 96 fails the run.
        Do("drive 750 90 1032");
        Assert.True(Find("Failed").activeSelf);
        Assert.False(Find("Complete").activeSelf);
        // After a failure the ending screen reloads Main by itself between 2.9 and 3.1 seconds,
        // and EndingScreen.fail is false again.
        Do("wait 2.9");
        Assert.Equal("EndingScreen", Engine.scene);
        Do("wait 0.2");
        Assert.Equal("Main", Engine.scene);
        Assert.False(EndingScreen.fail);
        Do("drive 750 90 1032", "click TryAgain");
        Assert.Equal("Main", Engine.scene);
        Do("drive 750 90 1032", "click MainMenu");
        Assert.Equal("PlayScreen", Engine.scene);
        // Going to the main menu from the ending screen stores DestroyBackground 1.
        Assert.Equal(1, PlayerPrefs.GetInt("DestroyBackground"));
        // winorretry 1 makes the ending screen show Next instead of TryAgain.
        PlayerPrefs.SetInt("winorretry", 1);
        Engine.Load("EndingScreen");
        Do("click Next");
        Assert.Equal("Main", Engine.scene);
    }

    [Fact]
    public void PauseMenu_PauseResumeRestartMainMenu_EscapePrompt()
    {
        Level(1);
        Assert.Contains("ad: Heyzap interstitial", Output("click Pause"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(On("PauseCanvas"));
        Assert.False(On("RCCCanvas"));
        Do("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(On("RCCCanvas"));
        Assert.False(On("PauseCanvas"));
        var control = Find("GameControl");
        Do("click Pause", "click Restart");
        Assert.Equal("Main", Engine.scene);
        // Restart reloads Main, so a different GameControl object exists and the time scale is
        // back to 1.
        Assert.NotSame(control, Find("GameControl"));
        Assert.Equal(1, Time.timeScale);
        Do("click Pause", "click MainMenu");
        Assert.Equal("PlayScreen", Engine.scene);
        Level(1);
        // In a level, Escape opens the quit prompt and sets the time scale to 0. Yes here leads to
        // the menu scene rather than quitting.
        Do("key escape");
        Assert.True(On("QuitCanvas"));
        Assert.Equal(0, Time.timeScale);
        Do("click No");
        Assert.False(On("QuitCanvas"));
        Assert.Equal(1, Time.timeScale);
        Do("key escape", "click Yes");
        Assert.Equal("PlayScreen", Engine.scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CaveLight_FlipsOnEachEntry()
    {
        Level(1);
        var light = GameObject.FindGameObjectWithTag("Light").GetComponent<Light>();
        Drive(Host.Cave);
        Assert.True(light.enabled);
        // Driving 50 units out along z and back in counts as a second entry, which turns the light
        // off again.
        Drive(Host.Cave + new Vector3(0, 0, 50));
        Drive(Host.Cave);
        Assert.False(light.enabled);
    }

    [Fact]
    public void IntroCamera_FollowsWaypoints_HandsOverAtTheSecond()
    {
        Level(1);
        // At 1 s the main camera still follows its intro path; by 3 s control has passed to the
        // car camera.
        Do("wait 1");
        Assert.True(Find("MainCamera").GetComponent<path_follower>().enabled);
        Assert.False(Cam<RCCCarCamera>("MainCamera").enabled);
        Do("wait 2");
        Assert.False(Find("MainCamera").GetComponent<path_follower>().enabled);
        Assert.True(Cam<RCCCarCamera>("MainCamera").enabled);
    }

    [Fact]
    public void BusDisplay_Turns_WheelsSpinUnlessPauseTyre()
    {
        Host.Start();
        var wheel = Find("Wheel").transform;
        Do("wait 0.1");
        // Each 0.1-second wait turns the shown bus 3 degrees about y, and it keeps turning after
        // pauseTyre is set. The wheel reads -150 on x at both checks.
        Assert.Equal(3, Find("ShownBus0").transform.localEulerAngles.y);
        Assert.Equal(-150, wheel.localEulerAngles.x);
        Find("ShownBus0").GetComponent<PAthFollow>().pauseTyre = true;
        Do("wait 0.1");
        Assert.Equal(6, Find("ShownBus0").transform.localEulerAngles.y);
        Assert.Equal(-150, wheel.localEulerAngles.x);
    }

    [Fact]
    public void Ads_HeyzapWhenNoUnityAd_StartAppShows_BackKeyQuits()
    {
        Level(1);
        Assert.Contains("ad: StartApp interstitial", Output("click Pause", "click StartApp"));
        // A failure after resuming shows the default interstitial from the fallback ad service,
        // and nothing about Unity Ads is printed.
        var shown = Output("click Resume", "drive 750 90 1032", "wait 0.1");
        Assert.Contains("ad: Heyzap interstitial default", shown);
        Assert.DoesNotContain("Unity Ads", shown);
        // After that failure, Escape quits the game.
        Do("key escape");
        Assert.True(Engine.quit);
    }
}
