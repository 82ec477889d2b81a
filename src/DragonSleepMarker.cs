/*
 * Has no fields or behaviour. Other code can only use it as a marker, by finding it on an object.
 */
using UnityEngine;

public class DragonSleepMarker : MonoBehaviour
{

}
