/*
 * Crumbling block that reveals a key after three presses. Each press below three spawns rock
 * shards and a random knock sound, then advances the crumble stage. SetCrumbleState shows the
 * model for that stage. On a non-silent move to stage three, it creates the key in the holder's
 * first snap slot if nothing is snapped there, and starts the achievement markers. The stage is
 * the saved state, and restore and reset apply it silently, so no key is created then.
 */
using UnityEngine;

public class KeyCrumble : ObjectInstanceCreator
{
    [SerializeField]
    protected SoundType[] m_KnockSounds;
    [SerializeField]
    protected SnapperHolder m_SnapperHolder;
    protected int m_Clicks;
    public override void ActionDown(Vector3 mousePosition, int index)
    {
        if (m_Clicks < 3)
        {
            Vector3 position = mousePosition;
            position.z = -8f;
            ParticleManager.CreateEffect(ParticleType.RockShards, position, 2f);
            SoundManager.Instance.CreateAudio(m_KnockSounds[UnityEngine.Random.Range(0, m_KnockSounds.Length)], 0f, false, transform, true, null);
            SetCrumbleState(m_Clicks + 1, false);
        }
    }

    public void SetCrumbleState(int c, bool silent)
    {
        m_Clicks = c;
        transform.Find("KeyPeek1").gameObject.SetActive(c == 0);
        transform.Find("KeyPeek2").gameObject.SetActive(c == 1);
        transform.Find("KeyPeek3").gameObject.SetActive(c == 2);
        // Stages 0, 1 and 2 show KeyPeek1, KeyPeek2 and KeyPeek3; stage 3 or more shows only the
        // revealed key.
        transform.Find("KeyRevealed").gameObject.SetActive(c >= 3);
        if (!silent && c == 3)
        {
            if (m_SnapperHolder.GetAnySnappedSnapper() == null)
            {
                GameObject key = CreateObject();
                key.transform.parent = m_SnapperHolder.GetSnapTransforms()[0];
                key.transform.Identity();
                key.transform.RunChilds<PhysicsBody>(delegate (PhysicsBody b)
                {
                    b.Refresh();
                }, false);
                RunChilds<AchievementMarker>(delegate (AchievementMarker m)
                {
                    m.StartAchievement(AchievementType.SimpleAchievement, 0.5f);
                });
            }

        }
    }

    public override StateMicroSaveData GetState()
    {
        IntMicroSaveData i = new IntMicroSaveData();
        i.ValueI = m_Clicks;
        return i;
    }

    public override void ResetState()
    {
        base.ResetState();
        SetCrumbleState(0, true);
    }
    public override void ApplyState(StateMicroSaveData data)
    {
        IntMicroSaveData i = (IntMicroSaveData)data;
        SetCrumbleState(i.ValueI, true);
    }
}
