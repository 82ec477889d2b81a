/*
 * Holds a color, white by default, and an eatable flag, on by default.
 */
using UnityEngine;

public class FoodColor : MonoBehaviour
{
    public Color m_Color = Color.white;
    public bool m_CanBeEaten = true;
}
