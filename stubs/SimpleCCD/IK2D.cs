// Stand-in for the Simple CCD asset's IK2D component (global namespace): the game only finds it and switches it off.
using UnityEngine;

public class IK2D : MonoBehaviour
{
}
