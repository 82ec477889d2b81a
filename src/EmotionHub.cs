/*
 * Component that only holds one expression value, set in the inspector.
 */
using UnityEngine;

public class EmotionHub : MonoBehaviour
{
    public ExpressionType m_Emotion;
}
