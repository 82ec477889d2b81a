/*
 * Hand-held laser that resizes a diamond lying on the table. While the press lasts, ActionStay
 * solves the arm IK, turns the head toward the look target and redraws the beam. After 0.5 s of
 * holding with a diamond snapped, it plays the change animation once per press. That animation's
 * key frames spawn the effect and sound, then step the diamond's size. ActionUp turns the beam,
 * particles and sound off and rearms the timer; the saved state is just the laser's position.
 */
using UnityEngine;
using System.Linq;

public class LaserController : InteractableObject
{
    [SerializeField]
    protected SimpleCCD m_IK;
    [SerializeField]
    protected Transform m_LaserHead;
    [SerializeField]
    protected Transform m_LookPosition;
    [SerializeField]
    protected LineRenderer m_LaserBeam;
    [SerializeField]
    protected ParticleSystem m_Particles;
    [SerializeField]
    protected DiamondSnapperHolder m_Table;
    [SerializeField]
    protected Animation m_Animation;

    protected AudioElement m_Audio;

    /// <summary>
    /// Seconds held in the current press; cleared in ActionUp.
    /// </summary>
    private float m_StayTime;

    /// <summary>
    /// Latched once the animation starts, so a long press changes the size only once.
    /// </summary>
    private bool m_DiamondChanged;

    protected override void Init()
    {
        base.Init();
        m_Audio = SoundManager.Instance.CreateAudioLoop(MountainSounds.Floor1.Laser, transform, true, new PauseStopTime(0.1f));
    }

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        m_LaserBeam.enabled = true;
        if (IsDiamondSnapped())
        {
            Diamond diamond = m_Table.GetAnySnappedSnapper().GetComponent<Diamond>();
            m_Particles.EnableEmission(true);
            // Particles take the diamond's color.
            m_Particles.SetStartColor(diamond.GetColorStruct());
        }
        m_Audio.Pause(false);
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
        m_LaserBeam.enabled = false;
        m_Particles.EnableEmission(false);
        m_Audio.Pause(true);
        m_StayTime = 0;
        m_DiamondChanged = false;
    }

    public override void AnimationKeyFrame(string key)
    {
        base.AnimationKeyFrame(key);
        // Key frames do nothing if the diamond was removed during the animation.
        if (IsDiamondSnapped())
        {
            if (key == "Effect")
            {
                Vector3 pos = m_LookPosition.transform.position;
                // The effect spawns 0.1 units above the target point.
                pos.y += 0.1f;
                ParticleManager.CreateEffect(ParticleType.KalveCreation, pos, 2);
                SoundManager.Instance.CreateAudio(MountainSounds.Floor1.DiamondChange, 0.0f, false, transform);
            }
            if (key == "Change")
            {
                ChangeSize();
            }
        }
    }

    public override void ActionStay(Vector3 mousePosition)
    {
        base.ActionStay(mousePosition);
        m_IK.Process();
        LookAt();
        ProcessBeam();  
        
        if (m_DiamondChanged)
        {
            return;
        }
        m_StayTime += Time.deltaTime;
        if (m_StayTime < 0.5f)
        {
            return;
        }
        if (IsDiamondSnapped())
        {            
            m_DiamondChanged = true;
            m_Animation.Play();
        }
    }


    private void ChangeSize()
    {
        Diamond diamond = m_Table.GetAnySnappedSnapper().GetComponent<Diamond>();
        // Cycles through three sizes, 0 -> 1 -> 2 -> 0; for example, size 2 gives (2+1)%3 = 0.
        Diamond.DiamondSize size = (Diamond.DiamondSize)(((int)diamond.GetSize() + 1) % 3);
        diamond.ChangeSize(size);
    }

    private bool IsDiamondSnapped()
    {
        return m_Table.GetAnySnappedSnapper() != null;
    }

    private void ProcessBeam()
    {
        m_LaserBeam.SetPosition(0, m_LaserHead.position);
        m_LaserBeam.SetPosition(1, m_LookPosition.position);
    }

    public override StateMicroSaveData GetState()
    {
        Vector3 pos = transform.position;
        return new Vector3MicroSaveData(pos);
    }

    public override void ResetState()
    {
        base.ResetState();
        m_LaserBeam.enabled = false;
        m_Particles.EnableEmission(false);
        m_Audio.Pause(true);
    }

    public override void ApplyState(StateMicroSaveData data)
    {

        // Restores the position, then rebuilds everything derived from it (IK, head angle and
        // beam), and refreshes every PhysicsBody on this object.
        transform.position = ((Vector3MicroSaveData)data).ValueV;
        m_IK.Process();
        LookAt();
        ProcessBeam();
        GetComponents<PhysicsBody>().ToList().ForEach(x => x.Refresh());
    }

    private void LookAt()
    {
        // Atan2 of the head-to-target vector gives the angle in radians, and 90 degrees are added;
        // for example, a target straight to the right gives 0, so the head gets a z rotation of
        // 90.
        float angle = Mathf.Atan2(m_LookPosition.transform.position.y - m_LaserHead.position.y, m_LookPosition.transform.position.x - m_LaserHead.position.x);
        float angleDg = Mathf.Rad2Deg * angle;
        m_LaserHead.rotation = Quaternion.Euler(0, 0, angleDg + 90);
    }
}
