using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Parameters for current element.
/// </summary>
public class FoodParameters : MonoBehaviour
{
	public bool m_IsSpices = false;
	/// <summary>
	/// Types of monster mouth to eat this element
	/// </summary>
	public List<FoodMouthType> m_TypeCanBeEaten;
	public bool m_CanBeBaked = true;
	public bool m_CanBeBoiled = true;
	public Color m_Color = new Color(0f, 0f, 0f, 1f);
}
