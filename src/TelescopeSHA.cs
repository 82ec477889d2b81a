/*
 * A snap holder that aligns a snapped object's eye with the holder and operates a two-state
 * object. Snapping shows m_Eye and, if the two-state object is on, turns it off with a sound;
 * pressing while nothing is snapped toggles it instead. On snap and every frame after, CentrizeEye
 * shifts all snap transforms so the snapper is offset by the vector from its right eye, or else
 * its single eye, to its own origin. Release and ResetState hide m_Eye and stop the tracking.
 */
using UnityEngine;

public class TelescopeSHA : SnapperHolderAnimation
{
    [SerializeField] protected Simple2StatesObject m_Animation;
    [SerializeField] protected GameObject m_Eye;
    [SerializeField] protected SoundType m_Sound;
    [SerializeField] protected Transform m_EyePosition;

    /// <summary>
    /// Set on snap and cleared on release or reset; CentrizeEye does nothing while it is null.
    /// </summary>
    protected Snapper m_Snapper;
    /// <summary>
    /// The first snap transform's initial local position; only its z is reused.
    /// </summary>
    protected Vector3 m_StartSHPos;

    public override void Start()
    {
        base.Start();
        // Read in Start, before any snap moves the transform.
        m_StartSHPos = m_SnapTransforms[0].localPosition;
    }

    public override void Snap(Snapper snapper)
    {
        m_Snapper = snapper;
        // Runs before base.Snap, so the offset is already in place when the base snap logic runs.
        CentrizeEye();

        base.Snap(snapper);
    }

    protected override void SnapSilent(Snapper snapper)
    {
        m_Snapper = snapper;
        if (m_Animation.IsOn())
        {
            m_Animation.SetOn(false);
            SoundManager.Instance.CreateAudio(m_Sound.m_SoundEnum, 0, false, gameObject.transform);
        }
        m_Eye.SetActive(true);

        base.SnapSilent(snapper);
    }
    public override void Release(Snapper snapper)
    {
        base.Release(snapper);
        m_Eye.SetActive(false);
        m_Snapper = null;
    }
    public override void ResetState()
    {
        base.ResetState();
        m_Eye.SetActive(false);
        m_Snapper = null;
    }
    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);

        if (GetAnySnappedSnapper() == null)
        {
            m_Animation.SetOn(!m_Animation.IsOn());
            SoundManager.Instance.CreateAudio(m_Sound.m_SoundEnum, 0, false, gameObject.transform);
        }
    }

    protected void Update()
    {
        CentrizeEye();
    }

    protected void CentrizeEye()
    {
        if (m_Snapper != null)
        {
            EyesMarker eyeR = null;
            EyesMarker eyeC = null;

            m_Snapper.RunChilds<EyesMarker, ObjectBase>(m => 
            {
                // A right-eye marker is preferred; a single-eye marker is used only when no right
                // eye is found.
                if (m.Name == EyesMarkerType.Right) eyeR = m;
                if (m.Name == EyesMarkerType.SingleEye) eyeC = m;
            });

            if (eyeR == null)
                eyeR = eyeC;
            if (eyeR != null)
            {
                Vector2 posEr = eyeR.transform.position;
                // For example, a snapper at (5, 2) with its eye at (5.3, 2.4) gives dir (-0.3,
                // -0.4).
                Vector2 dir = (Vector2)m_Snapper.transform.position - posEr;

                foreach (var holder in m_SnapTransforms)
                {
                    // Every snap transform gets the same x/y offset, and z is taken from the first
                    // transform's start position.
                    holder.localPosition = new Vector3(dir.x, dir.y, m_StartSHPos.z);
                }
            }
        }
    }
}
