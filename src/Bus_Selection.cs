/*
 * Runs the bus picker. Exactly one of three bus models is shown at a time, and left and Right step
 * through them without wrapping. Update shows the select button only for buses that the saved
 * lockNumb unlocks. BusSelect saves the shown index as BusNumber and loads the Main scene four
 * seconds later, where Game_Control reads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bus_Selection : MonoBehaviour
{
    public GameObject[] bus;
    private static int BusNumber;
    public AudioSource button;
    public GameObject Selectbutton;
    public GameObject loading;
    void Start()
    {
        loading.SetActive(false);
        Selectbutton.SetActive(false);
        bus[0].SetActive(true);
        bus[1].SetActive(false);
        bus[2].SetActive(false);
    }
    public void left()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            button.Play();
        }
        // The else-if keeps each click to one step; with two separate ifs, a click on bus 0 would
        // show bus 1 and then move straight on to bus 2. At bus 2 neither branch matches, so the
        // view stays put, and Right mirrors this at bus 0.
        if (bus[0].activeInHierarchy)
        {
            bus[0].SetActive(false);
            bus[1].SetActive(true);
            bus[2].SetActive(false);         
        }

        else if (bus[1].activeInHierarchy)
        {
            bus[0].SetActive(false);
            bus[1].SetActive(false);
            bus[2].SetActive(true);          
        }
    }

    public void Right()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            button.Play();
        }
        if (bus[1].activeInHierarchy)
        {
            bus[0].SetActive(true);
            bus[1].SetActive(false);
            bus[2].SetActive(false);
        }

        else if (bus[2].activeInHierarchy)
        {
            bus[0].SetActive(false);
            bus[1].SetActive(true);
            bus[2].SetActive(false);
        }
    }

    /// <summary>
    /// Checked every frame so the button follows the shown bus. Bus 0 is always selectable, bus 1
    /// needs lockNumb of at least 3, and bus 2 needs at least 6. For example, lockNumb 4 allows
    /// buses 0 and 1 only.
    /// </summary>
    void Update()
    {
        if (bus[0].activeInHierarchy)
        {
            Selectbutton.SetActive(true);            
        }

        if (bus[1].activeInHierarchy)
        {            
            if (PlayerPrefs.GetInt("lockNumb")>= 3) 
            {
                Selectbutton.SetActive(true);              
            }
            else
            {
                Selectbutton.SetActive(false);               
            } 
        }
       
        if (bus[2].activeInHierarchy)
        {           
            if (PlayerPrefs.GetInt("lockNumb") >= 6) 
            {
                Selectbutton.SetActive(true);               
            }
            else
            {
                Selectbutton.SetActive(false);              
            }
        }
    }
    public void loadlevel()
    {
        Application.LoadLevel("Main");
        
    }
    public void BusSelect()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 0)
        {
            button.Play();
        }
        // Only the shown bus passes its check, so one index is saved and one delayed load is
        // queued. The 4-second Invoke keeps the loading panel up before Main loads.
        if (bus[0].activeInHierarchy)
        {
            PlayerPrefs.SetInt("BusNumber", 0);
            loading.SetActive(true);
            Invoke("loadlevel", 4);
        }

        if (bus[1].activeInHierarchy)
        {
            PlayerPrefs.SetInt("BusNumber", 1);
            loading.SetActive(true);
            Invoke("loadlevel", 4);
        }

        if (bus[2].activeInHierarchy)
        {
            PlayerPrefs.SetInt("BusNumber", 2);
            loading.SetActive(true);
            Invoke("loadlevel", 4);
        }
        

    }
}
