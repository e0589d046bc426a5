// Stand-in for the car-controller package's chase camera: an empty script, since the game only
// switches it off at the finish.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
}
