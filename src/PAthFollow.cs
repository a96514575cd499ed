using UnityEngine;

/// <summary>
/// Sits on a shown bus, two parents above its wheels; busRot stops them while pauseTyre is set.
/// </summary>
public class PAthFollow : MonoBehaviour
{
    public bool pauseTyre;
}
