/*
 * Carries only inspector flags: left, right and up are on by default, and m_MoveLeviathan is off.
 */
using UnityEngine;

public class GravityOffshore : MonoBehaviour
{
    public bool m_Left = true;
    public bool m_Right = true;
    public bool m_Up = true;
    public bool m_MoveLeviathan = false;
}
