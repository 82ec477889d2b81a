/*
 * Mount that accepts a character only while the Metal on the same object is not red. The trigger
 * argument is ignored.
 */
using UnityEngine;

public class MetalAUM : ArmsUpMount
{
    Metal m_MetalSnapper { get { return Get<Metal>(1); } }

    public override bool CanBeMounted(CharacterTrigger ct)
    {
        return !m_MetalSnapper.m_IsRed;
    }

    public override void InitComponents()
    {
        base.InitComponents();
        m_Components.Add(1, GetComponent<Metal>());
    }
}
