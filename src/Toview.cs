using UnityEngine;

/// <summary>
/// The stop view on the cameras tagged MainCamera and leftcam. Stop1, Stop2, Station and
/// Bus_Control switch it on and off against RCCCarCamera.
/// </summary>
public class Toview : MonoBehaviour
{
}
