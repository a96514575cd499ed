/*
 * Flips the Light tagged Light on or off each time a Player-tagged collider enters this trigger,
 * so two passes restore the first state.
 */
using UnityEngine;

public class Cave_Light : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter(Collider other)
    {
        print(other);
        if (other.gameObject.tag == "Player")
        {
            // isActiveAndEnabled is also false while the light's object is inactive, and enabling
            // the component alone then leaves it dark.
            if (!GameObject.FindGameObjectWithTag("Light").GetComponent<Light>().isActiveAndEnabled)
            {
                GameObject.FindGameObjectWithTag("Light").GetComponent<Light>().enabled = true;
            }
            else if (GameObject.FindGameObjectWithTag("Light").GetComponent<Light>().isActiveAndEnabled)
            {
                GameObject.FindGameObjectWithTag("Light").GetComponent<Light>().enabled = false;
            }
        }
    }        
}
