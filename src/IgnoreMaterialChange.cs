/*
 * Empty marker component; only whether it is attached can matter.
 */
using UnityEngine;

public class IgnoreMaterialChange : MonoBehaviour
{

}
