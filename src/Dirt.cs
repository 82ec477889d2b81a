/*
 * Dirt spot that fades while a DirtCleaner body keeps moving over it. A coroutine lowers the
 * sprite alpha, and once alpha reaches zero it plays sound and particles and destroys the spot.
 * The alpha is saved and restored as the spot's state.
 */
using UnityEngine;
using System.Collections;

public class Dirt : InteractableObject
{
    [SerializeField]
    protected SpriteRenderer m_Sprite;

    /// <summary>
    /// Only one body cleans at a time; other bodies entering are ignored until this one exits.
    /// </summary>
    protected PhysicsBody m_CleaningBody;

    protected Vector3 m_LastPosition;

    public override void ColliderEnters(PhysicsBody p)
    {
        if (m_CleaningBody == null)
        {
            // Cleaning state is set only inside the callback passed to StaticRun for DirtCleaner
            // on the entering body's root.
            AdvancedMonoBehaviour.StaticRun<DirtCleaner>(p.GetRoot().transform, (DirtCleaner dc) => {
                m_CleaningBody = p;
                m_LastPosition = p.transform.position;
                StartCoroutine(CleanMethod());
            });
        }
    }

    public override void ColliderExits(PhysicsBody p)
    {
        if (m_CleaningBody == p)
        {
            // Stopping the coroutine on exit leaves the alpha wherever it has reached.
            StopAllCoroutines();
            m_CleaningBody = null;
        }
    }

    protected IEnumerator CleanMethod()
    {
        while (true)
        {
            Vector3 pos = m_CleaningBody.transform.position;

            // Moves smaller than 0.1 units since the last counted position do not clean. After
            // each decrement the next pass sees no movement and yields, so alpha drops at most
            // once per frame.
            if (Vector3.Magnitude(pos - m_LastPosition) < 0.1f)
            {
                yield return null;
                continue;
            }

            m_LastPosition = pos;

            // Alpha falls by deltaTime / 1.5 per moving frame, so a fully opaque spot clears after
            // about 1.5 seconds of moving frames.
            m_Sprite.color = new Color(m_Sprite.color.r, m_Sprite.color.g, m_Sprite.color.b, m_Sprite.color.a - Time.deltaTime / 1.5f);

            if (m_Sprite.color.a <= 0)
            {
                SoundManager.Instance.CreateAudio(CastleSounds.MagicDust, 0, false, m_CleaningBody.transform, true, null);
                ParticleManager.CreateEffect(ParticleType.MagicDust, this.transform.position, 2f);
                GameObjectHelper.Destroy(this.gameObject);
            }
        }
    }

    public override void ResetState()
    {
        base.ResetState();
        this.StopAllCoroutines();
    }

    public override StateMicroSaveData GetState()
    {
        FloatMicroSaveData result = new FloatMicroSaveData();
        result.ValueF = m_Sprite.color.a;
        return result;
    }

    public override void ApplyState(StateMicroSaveData data)
    {
        // Expects the FloatMicroSaveData that GetState produces; any other type makes the cast
        // throw.
        FloatMicroSaveData realData = (FloatMicroSaveData)data;
        m_Sprite.color = new Color(m_Sprite.color.r, m_Sprite.color.g, m_Sprite.color.b, realData.ValueF);
    }
}
