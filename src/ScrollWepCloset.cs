using System.Collections;
using UnityEngine;

public class ScrollWepCloset : InteractableObject
{
    GameObject m_Audio;
    public SoundType m_ButtonDown = new SoundType(CastleSounds.Floor3.PianoClose);
    public SoundType m_ButtonUp = new SoundType(CastleSounds.Floor3.PianoOpen);
    public SoundType m_PressSound = new SoundType(CastleSounds.ClosetScroll);
    public SoundType m_EndSound = new SoundType(CastleSounds.Floor1.WellEnd);

    public SVGImporter.SVGAsset m_PressedAsset, m_IdleAsset;
    SVGImporter.SVGRenderer m_Renderer { get { return Get<SVGImporter.SVGRenderer>(1); } }

	public Closet m_Closet;
    public float m_Dir;
	
    bool m_Blocked;
    float m_SlideTimer;
    Coroutine m_ExtraSlider;
    public override void ActionStay(Vector3 mousePosition)
    {
        if (IsWithinBounds(m_Dir))
        {
            base.ActionStay(mousePosition);
            m_Closet.SlideCloset(m_Dir * Time.deltaTime);
            m_Blocked = false;
        }
        else if (!m_Blocked)
        {
            ActionUp(mousePosition);
            if (m_ExtraSlider==null)
                m_ExtraSlider = StartCoroutine(SlideOffLimits());
        }
    }

    public override void ActionDown(Vector3 mousePosition)
    {
        base.ActionDown(mousePosition);
        m_Renderer.vectorGraphics = m_PressedAsset;
        if (IsWithinBounds(m_Dir))
        {
            StopAllCoroutines();
            if(m_Audio==null)
                m_Audio = SoundManager.CreateAudio(m_PressSound.m_SoundEnum, 0, true, transform, true);
            SoundManager.PlayAudio(m_ButtonDown.m_SoundEnum);
        }
        else
        {
            SoundManager.PlayAudio(m_EndSound.m_SoundEnum);
            Destroy(m_Audio);
            if (m_ExtraSlider == null)
                m_ExtraSlider = StartCoroutine(SlideOffLimits());
        }
    }
    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
        m_Renderer.vectorGraphics = m_IdleAsset;
        if (IsWithinBounds(m_Dir))
        {
            SoundManager.PlayAudio(m_ButtonUp.m_SoundEnum);
            StartCoroutine(TrailOffMovement());
        }
        else
        {
            if(!m_Blocked)
                SoundManager.PlayAudio(m_EndSound.m_SoundEnum);
            m_Blocked = true;
        }
        Destroy(m_Audio);
    }
    public override void InitComponents()
    {
        base.InitComponents();
        m_Components.Add(1, GetComponent<SVGImporter.SVGRenderer>());
    }
    #region Functions
    bool IsWithinBounds(float dir)
    {
        float x = m_Closet.m_Factor.m_FloatValue + dir;
        return (x <= m_Closet.m_MaxFactor && x >= m_Closet.m_MinFactor);
    }

    IEnumerator TrailOffMovement()
    {
        while (m_SlideTimer <= 0.25f)
        {
            m_SlideTimer += Time.deltaTime;
            if (IsWithinBounds(m_Dir))
            {
                m_Closet.SlideCloset(m_Dir * Time.deltaTime);
                m_Blocked = false;
            }
            else if(!m_Blocked)
            {
                ActionUp(Vector3.zero);
            }
            yield return null;
        }
        m_SlideTimer = 0;
    }

    IEnumerator SlideOffLimits()
    {
        m_SlideTimer = 0;
        while (m_SlideTimer <= 0.15f)
        {
            m_SlideTimer += Time.deltaTime;
            m_Closet.SlideCloset(m_Dir * Time.deltaTime);
            yield return null;
        }
        m_SlideTimer = 0;
        while (m_SlideTimer <= 0.15f)
        {
            m_SlideTimer += Time.deltaTime;
            m_Closet.SlideCloset(-m_Dir * Time.deltaTime);
            yield return null;
        }
        m_SlideTimer = 0;
        m_ExtraSlider = null;
    }
    #endregion
}
