/*
 * Tracks the bus's pickups and failure during play. Start brings up both ad SDKs. Update fails the
 * run once the bus drops below height 96. Each trigger contact with a Female-tagged object removes
 * that object and counts it, and the fourth count frees the bus and hands both tagged cameras from
 * Toview to RCCCarCamera.
 */
using UnityEngine;
using UnityEngine.Advertisements;



public class Bus_Control : MonoBehaviour
{
    int pickups;
    void Start()
    {
        HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        }
    }
    void Update()
    {
        // Game_Control spawns buses at height 101 or 103, so this fires once the bus has dropped
        // more than 5 or 7 units from its start.
        if (gameObject.transform.position.y < 96)
        {
            EndingScreen.fail = true;
            EndingScreen.win = false;
            PlayerPrefs.SetInt("winorretry", 0);
            Application.LoadLevel("EndingScreen");
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Female")
        {
            // The count is per bus instance. It starts at 0 again on every scene load, because the
            // bus is spawned anew.
            pickups = pickups + 1;
            Destroy(other.gameObject);
            // The test is equality, not a range, so the release runs once, on exactly the fourth
            // pickup.
            if (pickups == 4)
            {
                // Setting None clears every position and rotation freeze, so physics can move and
                // turn the bus freely from here on.
                gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCarCamera>().enabled = true;
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Toview>().enabled = false;                
                GameObject.FindGameObjectWithTag("leftcam").GetComponent<RCCCarCamera>().enabled = true;
                GameObject.FindGameObjectWithTag("leftcam").GetComponent<Toview>().enabled = false;          
            }
    
            
        }
    }
}
