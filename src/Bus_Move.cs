/*
 * Spins its object one degree about its local up axis every frame.
 */
using UnityEngine;

public class Bus_Move : MonoBehaviour
{
    void LateUpdate()
    {
        transform.Rotate(Vector3.up);
    }
}
