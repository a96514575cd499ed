// Stand-in for the car-camera asset's RCCCarCamera: the scripts only switch it on and off against
// Toview, so it is a plain component with no camera work.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
}
