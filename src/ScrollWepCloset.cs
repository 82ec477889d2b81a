/*
 * Hold-to-scroll button for a Closet. Pressing shows the pressed art, starts scrolling in m_Dir
 * and plays the down sound. Releasing restores the idle art, stops that scroll and plays the up
 * sound.
 */
using UnityEngine;

public class ScrollWepCloset : InteractableObject
{
    public SoundType m_ButtonDown = new SoundType(CastleSounds.Floor3.PianoClose);
    public SoundType m_ButtonUp = new SoundType(CastleSounds.Floor3.PianoOpen);

    public SVGImporter.SVGAsset m_PressedAsset, m_IdleAsset;
    SVGImporter.SVGRenderer m_Renderer { get { return Get<SVGImporter.SVGRenderer>(1); } }

	public Closet m_Closet;
    public float m_Dir;

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        m_Renderer.vectorGraphics = m_PressedAsset;
        // The same hash code is passed to StartScroll and StopScroll, identifying this button to
        // the closet.
        m_Closet.StartScroll(m_Dir, GetHashCode());
        SoundManager.Instance.CreateAudio(m_ButtonDown.m_SoundEnum, 0, false, transform);
    }
    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
        m_Renderer.vectorGraphics = m_IdleAsset;
        m_Closet.StopScroll(m_Dir, GetHashCode());
        SoundManager.Instance.CreateAudio(m_ButtonUp.m_SoundEnum, 0, false, transform);
    }
    public override void InitComponents()
    {
        base.InitComponents();
        // Key 1 holds the SVGRenderer on this object, whose art is swapped.
        m_Components.Add(1, GetComponent<SVGImporter.SVGRenderer>());
    }
}
