/*
 * Sets up and times one level of the Main scene. Awake, which runs before Start, resets the timer
 * to 120 seconds. From the saved LevelNumber and BusNumber, it spawns one of three bus prefabs at
 * that level's start point and activates two neighbouring BusStop objects, hiding one marker child
 * on each. Start brings up both ad SDKs. Update counts the timer down on the text label and, at
 * zero, flags a failure and loads EndingScreen.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Advertisements;

public class Game_Control : MonoBehaviour
{

    /// <summary>
    /// Bus prefabs; BusNumber 0, 1 and 2, saved by Bus_Selection, pick busGreen, busRed and BusBlue
    /// respectively.
    /// </summary>
    public GameObject busGreen;
    public GameObject busRed;
    public GameObject BusBlue;
    /// <summary>
    /// Must hold at least 10 stops: level N uses stops N-1 and N, and level 10 uses stops 9 and 0.
    /// </summary>
    public GameObject[] BusStop;
    /// <summary>
    /// Seconds left in the level; Awake sets it and Update lowers it.
    /// </summary>
    private float timer;
    /// <summary>
    /// Whole minutes and seconds of timer, recomputed each frame only to build the label text.
    /// </summary>
    private int minutes;
    private int seconds;
    /// <summary>
    /// Label that shows the remaining time as mm:ss.
    /// </summary>
    public Text timing;
    


    /// <summary>
    /// Same ad setup as Bus_Control's Start; Advertisement.Initialize runs only while Unity Ads
    /// reports that it is not yet initialized.
    /// </summary>
    void Start()
    {
        HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        }
    }
    void Awake()
    {
        // Set in Awake so the countdown is full before the first Update, on every load of Main.
        timer = 120;
        // Logs the saved level number to the console each time the scene wakes.
        print(PlayerPrefs.GetInt("LevelNumber"));
        // PlayerPrefs returns 0 for a missing key. With no saved LevelNumber, no branch matches
        // and neither a bus nor any stop is set up. A missing BusNumber reads as 0 and gives the
        // green bus.
        if (PlayerPrefs.GetInt("LevelNumber") == 1)
        {
            // In each level the three prefabs share a spawn point and rotation. Only the red bus
            // starts 2 units higher, at y 103 instead of 101, in every level.
            if (PlayerPrefs.GetInt("BusNumber") == 0) //green
            {

                Instantiate(busGreen, new Vector3(750.0f, 101.0f, 1032.0f), Quaternion.Euler(0, 215, 0));
            }
            else
            {
                if (PlayerPrefs.GetInt("BusNumber") == 1) //red
                {

                    Instantiate(busRed, new Vector3(750.0f, 103.0f, 1032.0f), Quaternion.Euler(0, 215, 0));
                }
                else
                {
                    // A BusNumber outside 0 to 2 spawns no bus, but the stops below are still
                    // activated.
                    if (PlayerPrefs.GetInt("BusNumber") == 2)
                    {
                        Instantiate(BusBlue, new Vector3(750.0f, 101.0f, 1032.0f), Quaternion.Euler(0, 215, 0));
                    }
                }
            }

            // Level 1 uses stops 0 and 1. The first stop of a pair loses its Cube S2 child and the
            // second loses its Cube S1 child. Each child must exist, because FindChild returns
            // null when the name is absent and reading .gameObject then throws.
            BusStop[0].SetActive(true);
            BusStop[1].SetActive(true);
            BusStop[0].transform.FindChild("Cube S2").gameObject.SetActive(false);
            BusStop[1].transform.FindChild("Cube S1").gameObject.SetActive(false);
        }
        else
        {
            // Each further level repeats the same shape: spawn the chosen bus, then open the next
            // pair of stops, shifted by one index.
            if (PlayerPrefs.GetInt("LevelNumber") == 2)
            {
                if (PlayerPrefs.GetInt("BusNumber") == 0) //green
                {

                    // Level 2's spawn turns the bus -130 degrees about y, the same yaw that level
                    // 3 uses.
                    Instantiate(busGreen, new Vector3(770.0f, 101.0f, 885.0f), Quaternion.Euler(0, -130, 0));
                }
                else
                {
                    if (PlayerPrefs.GetInt("BusNumber") == 1) //red
                    {

                        Instantiate(busRed, new Vector3(770.0f, 103.0f, 885.0f), Quaternion.Euler(0, -130, 0));
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("BusNumber") == 2)
                        {
                            Instantiate(BusBlue, new Vector3(770.0f, 101.0f, 885.0f), Quaternion.Euler(0, -130, 0));
                        }
                    }
                }
                // Stop 1 was the second stop in level 1, with Cube S1 hidden; here it is the first
                // stop, so Cube S2 is hidden instead. Every stop plays both roles across
                // consecutive levels.
                BusStop[1].SetActive(true);
                BusStop[2].SetActive(true);
                BusStop[1].transform.FindChild("Cube S2").gameObject.SetActive(false);
                BusStop[2].transform.FindChild("Cube S1").gameObject.SetActive(false);
            }
            else
            {
                if (PlayerPrefs.GetInt("LevelNumber") == 3)
                {
                    if (PlayerPrefs.GetInt("BusNumber") == 0) //green
                    {

                        // Level 3 reuses level 2's yaw of -130 from a different start point.
                        Instantiate(busGreen, new Vector3(727.0f, 101.0f, 729.0f), Quaternion.Euler(0, -130, 0));
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("BusNumber") == 1) //red
                        {

                            Instantiate(busRed, new Vector3(727.0f, 103.0f, 729.0f), Quaternion.Euler(0, -130, 0));
                        }
                        else
                        {
                            if (PlayerPrefs.GetInt("BusNumber") == 2)
                            {
                                Instantiate(BusBlue, new Vector3(727.0f, 101.0f, 729.0f), Quaternion.Euler(0, -130, 0));
                            }
                        }
                    }

                    // Level 3 opens stops 2 and 3; stop 2 now loses Cube S2 after losing Cube S1
                    // in level 2.
                    BusStop[2].SetActive(true);
                    BusStop[3].SetActive(true);
                    BusStop[2].transform.FindChild("Cube S2").gameObject.SetActive(false);
                    BusStop[3].transform.FindChild("Cube S1").gameObject.SetActive(false);
                }
                else
                {
                    if (PlayerPrefs.GetInt("LevelNumber") == 4)
                    {
                        if (PlayerPrefs.GetInt("BusNumber") == 0) //green
                        {

                            // From level 4 on the yaw changes: -110 here, -64 for levels 5 and 6,
                            // then -25, -44, 0 and 162 for levels 7 to 10.
                            Instantiate(busGreen, new Vector3(640.0f, 101.0f, 541.0f), Quaternion.Euler(0, -110, 0));
                        }
                        else
                        {
                            if (PlayerPrefs.GetInt("BusNumber") == 1) //red
                            {

                                Instantiate(busRed, new Vector3(640.0f, 103.0f, 541.0f), Quaternion.Euler(0, -110, 0));
                            }
                            else
                            {
                                if (PlayerPrefs.GetInt("BusNumber") == 2)
                                {
                                    Instantiate(BusBlue, new Vector3(640.0f, 101.0f, 541.0f), Quaternion.Euler(0, -110, 0));
                                }
                            }
                        }

                        // Level 4 opens stops 3 and 4. Only these two stops are touched; every
                        // other stop keeps the active state it has in the scene, since Awake only
                        // ever activates.
                        BusStop[3].SetActive(true);
                        BusStop[4].SetActive(true);
                        BusStop[3].transform.FindChild("Cube S2").gameObject.SetActive(false);
                        BusStop[4].transform.FindChild("Cube S1").gameObject.SetActive(false);
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("LevelNumber") == 5)
                        {
                            if (PlayerPrefs.GetInt("BusNumber") == 0) //green
                            {

                                // Levels 5 and 6 share a yaw of -64 but start from different
                                // points.
                                Instantiate(busGreen, new Vector3(415.0f, 101.0f, 455.0f), Quaternion.Euler(0, -64, 0));
                            }
                            else
                            {
                                if (PlayerPrefs.GetInt("BusNumber") == 1) //red
                                {

                                    Instantiate(busRed, new Vector3(415.0f, 103.0f, 455.0f), Quaternion.Euler(0, -64, 0));
                                }
                                else
                                {
                                    if (PlayerPrefs.GetInt("BusNumber") == 2)
                                    {
                                        Instantiate(BusBlue, new Vector3(415.0f, 101.0f, 455.0f), Quaternion.Euler(0, -64, 0));
                                    }
                                }
                            }

                            // Level 5 opens stops 4 and 5 with the same first-S2, second-S1 hiding
                            // rule.
                            BusStop[4].SetActive(true);
                            BusStop[5].SetActive(true);
                            BusStop[4].transform.FindChild("Cube S2").gameObject.SetActive(false);
                            BusStop[5].transform.FindChild("Cube S1").gameObject.SetActive(false);
                        }
                        else
                        {
                            if (PlayerPrefs.GetInt("LevelNumber") == 6)
                            {
                                if (PlayerPrefs.GetInt("BusNumber") == 0) //green
                                {

                                    Instantiate(busGreen, new Vector3(294.0f, 101.0f, 625.0f), Quaternion.Euler(0, -64, 0));
                                }
                                else
                                {
                                    if (PlayerPrefs.GetInt("BusNumber") == 1) //red
                                    {

                                        Instantiate(busRed, new Vector3(294.0f, 103.0f, 625.0f), Quaternion.Euler(0, -64, 0));
                                    }
                                    else
                                    {
                                        if (PlayerPrefs.GetInt("BusNumber") == 2)
                                        {
                                            Instantiate(BusBlue, new Vector3(294.0f, 101.0f, 625.0f), Quaternion.Euler(0, -64, 0));
                                        }
                                    }
                                }

                                // Level 6 opens stops 5 and 6.
                                BusStop[5].SetActive(true);
                                BusStop[6].SetActive(true);
                                BusStop[5].transform.FindChild("Cube S2").gameObject.SetActive(false);
                                BusStop[6].transform.FindChild("Cube S1").gameObject.SetActive(false);
                            }
                            else
                            {
                                if (PlayerPrefs.GetInt("LevelNumber") == 7)
                                {
                                    if (PlayerPrefs.GetInt("BusNumber") == 0) //green
                                    {

                                        Instantiate(busGreen, new Vector3(189.0f, 101.0f, 754.0f), Quaternion.Euler(0, -25, 0));
                                    }
                                    else
                                    {
                                        if (PlayerPrefs.GetInt("BusNumber") == 1) //red
                                        {

                                            Instantiate(busRed, new Vector3(189.0f, 103.0f, 754.0f), Quaternion.Euler(0, -25, 0));
                                        }
                                        else
                                        {
                                            if (PlayerPrefs.GetInt("BusNumber") == 2)
                                            {
                                                Instantiate(BusBlue, new Vector3(189.0f, 101.0f, 754.0f), Quaternion.Euler(0, -25, 0));
                                            }
                                        }
                                    }

                                    // Level 7 opens stops 6 and 7.
                                    BusStop[6].SetActive(true);
                                    BusStop[7].SetActive(true);
                                    BusStop[6].transform.FindChild("Cube S2").gameObject.SetActive(false);
                                    BusStop[7].transform.FindChild("Cube S1").gameObject.SetActive(false);
                                }
                                else
                                {
                                    if (PlayerPrefs.GetInt("LevelNumber") == 8)
                                    {
                                        if (PlayerPrefs.GetInt("BusNumber") == 0) //green
                                        {

                                            Instantiate(busGreen, new Vector3(383.0f, 101.0f, 972.0f), Quaternion.Euler(0, -44, 0));
                                        }
                                        else
                                        {
                                            if (PlayerPrefs.GetInt("BusNumber") == 1) //red
                                            {

                                                Instantiate(busRed, new Vector3(383.0f, 103.0f, 972.0f), Quaternion.Euler(0, -44, 0));
                                            }
                                            else
                                            {
                                                if (PlayerPrefs.GetInt("BusNumber") == 2)
                                                {
                                                    Instantiate(BusBlue, new Vector3(383.0f, 101.0f, 972.0f), Quaternion.Euler(0, -44, 0));
                                                }
                                            }
                                        }

                                        // Level 8 opens stops 7 and 8.
                                        BusStop[7].SetActive(true);
                                        BusStop[8].SetActive(true);
                                        BusStop[7].transform.FindChild("Cube S2").gameObject.SetActive(false);
                                        BusStop[8].transform.FindChild("Cube S1").gameObject.SetActive(false);
                                    }
                                    else
                                    {
                                        if (PlayerPrefs.GetInt("LevelNumber") == 9)
                                        {
                                            if (PlayerPrefs.GetInt("BusNumber") == 0) //green
                                            {

                                                Instantiate(busGreen, new Vector3(474.0f, 101.0f, 1166.0f), Quaternion.Euler(0, 0, 0));
                                            }
                                            else
                                            {
                                                if (PlayerPrefs.GetInt("BusNumber") == 1) //red
                                                {

                                                    Instantiate(busRed, new Vector3(474.0f, 103.0f, 1166.0f), Quaternion.Euler(0, 0, 0));
                                                }
                                                else
                                                {
                                                    if (PlayerPrefs.GetInt("BusNumber") == 2)
                                                    {
                                                        Instantiate(BusBlue, new Vector3(474.0f, 101.0f, 1166.0f), Quaternion.Euler(0, 0, 0));
                                                    }
                                                }
                                            }

                                            // Level 9 opens stops 8 and 9, the highest index the
                                            // array needs.
                                            BusStop[8].SetActive(true);
                                            BusStop[9].SetActive(true);
                                            BusStop[8].transform.FindChild("Cube S2").gameObject.SetActive(false);
                                            BusStop[9].transform.FindChild("Cube S1").gameObject.SetActive(false);
                                        }
                                        else
                                        {
                                            // Last level checked; a LevelNumber above 10 falls
                                            // through every branch and sets nothing up.
                                            if (PlayerPrefs.GetInt("LevelNumber") == 10)
                                            {
                                                if (PlayerPrefs.GetInt("BusNumber") == 0) //green
                                                {

                                                    Instantiate(busGreen, new Vector3(696.0f, 101.0f, 1333.0f), Quaternion.Euler(0, 162, 0));
                                                }
                                                else
                                                {
                                                    if (PlayerPrefs.GetInt("BusNumber") == 1) //red
                                                    {

                                                        Instantiate(busRed, new Vector3(696.0f, 103.0f, 1333.0f), Quaternion.Euler(0, 162, 0));
                                                    }
                                                    else
                                                    {
                                                        if (PlayerPrefs.GetInt("BusNumber") == 2)
                                                        {
                                                            Instantiate(BusBlue, new Vector3(696.0f, 101.0f, 1333.0f), Quaternion.Euler(0, 162, 0));
                                                        }
                                                    }
                                                }
                                                // Level 10 wraps around: stop 9 takes the first role
                                                // and stop 0 the second. Stop 0 therefore hides Cube
                                                // S1 here but Cube S2 in level 1, closing the loop
                                                // of pairs.
                                                BusStop[9].SetActive(true);
                                                BusStop[0].SetActive(true);
                                                BusStop[9].transform.FindChild("Cube S2").gameObject.SetActive(false);
                                                BusStop[0].transform.FindChild("Cube S1").gameObject.SetActive(false);

                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Counts down and formats the remaining time. For example, timer 75.4 gives minutes 1 and
    /// seconds 15, shown as 01:15.
    /// </summary>
    void Update()
    {

        // Subtracting Time.deltaTime makes the countdown follow real seconds whatever the frame
        // rate.
        timer -= Time.deltaTime;
        minutes = (int)(timer / 60f);
        // The int cast truncates toward zero, so a small negative timer such as -0.3 still shows
        // 00:00 on the frame that ends the level.
        seconds = (int)(timer % 60f);
        timing.text = minutes.ToString("00") + ":" + seconds.ToString("00");
        // On timeout the run is marked as failed. The static flags make EndingScreen's Update
        // queue TryAgain, and winorretry 0 makes its Awake show the failure layout.
        if (timer <= 0)
        {
            
            EndingScreen.fail = true;
            EndingScreen.win = false;
            PlayerPrefs.SetInt("winorretry", 0);
            
            // Loading another scene replaces this one, so the timer starts again at 120 the next
            // time Main loads.
            Application.LoadLevel("EndingScreen");

        }


    }

}
