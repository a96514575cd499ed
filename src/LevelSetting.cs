/*
 * Runs the level-select screen. Start keeps the saved lockNumb at least as high as the last chosen
 * LevelNumber. It then unlocks the first lockNumb - 1 buttons by making them interactable and
 * hiding their lock images. Each levelN handler saves N as LevelNumber, which Game_Control's Awake
 * reads to set the level up, and swaps the level canvas for the message canvas.
 */
using UnityEngine.UI;
using UnityEngine;

public class LevelSetting : MonoBehaviour
{

    public Canvas loadingScreen;
    public Canvas MessageScreen;
    public Canvas LevelCanvas;
    public GameObject[] btn;
    public GameObject[] loc;
    private static int LevelNumber;
    public AudioSource button;
    private static int lockNumb;
    void Start()
    {
        // lockNumb only ever rises here: lockNumb 3 with LevelNumber 5 becomes 5, while lockNumb 5
        // with LevelNumber 2 stays 5. Since levelN writes LevelNumber, choosing a level raises
        // lockNumb to that number the next time this scene starts.
        if (PlayerPrefs.GetInt("lockNumb") < PlayerPrefs.GetInt("LevelNumber"))
        {
            PlayerPrefs.SetInt("lockNumb", PlayerPrefs.GetInt("LevelNumber"));
        }
        // For lockNumb 5 the loop runs a = 0 to 3, unlocking btn[0] to btn[3] and hiding loc[0] to
        // loc[3]. A lockNumb of 0 or 1 skips the loop. Both arrays need at least lockNumb - 1
        // entries.
        for (int a = 0; a < PlayerPrefs.GetInt("lockNumb") - 1; a++)
        {
            btn[a].GetComponent<Button>().interactable = true;
            loc[a].SetActive(false);
        }           
    }

    /// <summary>
    /// Button handler for level 1; level2 to level10 differ only in the number they save.
    /// </summary>
    public void level1()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            button.Play();
        }
        PlayerPrefs.SetInt("LevelNumber", 1);
        MessageScreen.enabled = true;
        LevelCanvas.enabled = false;
    }
    public void level2()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            button.Play();
        }
        PlayerPrefs.SetInt("LevelNumber", 2);
        MessageScreen.enabled = true;
        LevelCanvas.enabled = false;
    }
    public void level3()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            button.Play();
        }
        PlayerPrefs.SetInt("LevelNumber", 3);
        MessageScreen.enabled = true;
        LevelCanvas.enabled = false;
    }
    public void level4()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            button.Play();
        }
        PlayerPrefs.SetInt("LevelNumber", 4);
        MessageScreen.enabled = true;
        LevelCanvas.enabled = false;
    }
    public void level5()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            button.Play();
        }
        PlayerPrefs.SetInt("LevelNumber", 5);
        MessageScreen.enabled = true;
        LevelCanvas.enabled = false;
    }
    public void level6()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            button.Play();
        }
        PlayerPrefs.SetInt("LevelNumber", 6);
        MessageScreen.enabled = true;
        LevelCanvas.enabled = false;
    }
    public void level7()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            button.Play();
        }
        PlayerPrefs.SetInt("LevelNumber", 7);
        MessageScreen.enabled = true;
        LevelCanvas.enabled = false;
    }
    public void level8()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            button.Play();
        }
        PlayerPrefs.SetInt("LevelNumber", 8);
        MessageScreen.enabled = true;
        LevelCanvas.enabled = false;
    }
    public void level9()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            button.Play();
        }
        PlayerPrefs.SetInt("LevelNumber", 9);
        MessageScreen.enabled = true;
        LevelCanvas.enabled = false;
    }
    public void level10()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            button.Play();
        }
        PlayerPrefs.SetInt("LevelNumber", 10);
        MessageScreen.enabled = true;
        LevelCanvas.enabled = false;
    }
}
