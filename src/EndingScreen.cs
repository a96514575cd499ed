/*
 * Shows the result of a run and moves on from it. Awake picks the failure or completion layout
 * from the saved winorretry value. While the static fail or win flag holds, Update queues TryAgain
 * or NextLevel three seconds later. Both of those reload Main and clear their flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndingScreen : MonoBehaviour {

    public GameObject tryBtn;
    public GameObject nextBtn;
    public GameObject imageFailed;
    public GameObject imageComplete;
    public GameObject loadImage;
    public AudioSource button;
    public static bool fail;
    public static bool win;
    public GameObject loading;
    void Awake() 
    {
        // Only 0 and 1 change the layout; any other value leaves these objects as the scene has
        // them.
        if (PlayerPrefs.GetInt("winorretry") == 0)
        {
            tryBtn.SetActive(true);
            nextBtn.SetActive(false);
            imageFailed.SetActive(true);
            imageComplete.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("winorretry") == 1)
        {
            tryBtn.SetActive(false);
            nextBtn.SetActive(true);
            imageFailed.SetActive(false);
            imageComplete.SetActive(true);            
        }
    }

    // Update is called once per frame
    void Update () 
    {
        print (fail);
        // Turns the image by -25 degrees about its z axis each frame, so its spin speed follows
        // the frame rate.
        loading.transform.localEulerAngles += new Vector3(0, 0, -25);
        if (fail)
        {
            print ("abc");
            Invoke ("TryAgain",3);
        }

        if (win) {
            Invoke ("NextLevel",3);
        }
	}

    public void MainMenu() 
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            button.Play();
        }
        PlayerPrefs.SetInt("DestroyBackground", 1);
        Application.LoadLevel("PlayScreen");
        loadImage.SetActive(true);
    }
    public void TryAgain()
    {
        Application.LoadLevel("Main");
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            button.Play();
        }
        fail = false;
    }
    public void NextLevel()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            button.Play();
        }
        Application.LoadLevel("Main");          
       
          win = false;
        
    }
}
