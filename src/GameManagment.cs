/*
 * Declares an empty component; attaching it adds no data or behaviour.
 */
using UnityEngine;

public class GameManagment : MonoBehaviour
{
}
