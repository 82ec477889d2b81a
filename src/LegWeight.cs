/*
 * Mount that drives a two-state animation: a press turns it on and a release turns it off. While a
 * character is mounted, it checks on every fifth fixed frame. The state is true while the
 * character is being dragged. When the character is idling after a mount or snap, the state is
 * whether its snapper holder reports a loose weight. The animation plays only when the state
 * changes. Mounting hides m_MountTransformOff and switches on the character's ChainedDecisionType;
 * unmounting reverses both and turns the animation off.
 */
using UnityEngine;

public class LegWeight : Mount
{
    [SerializeField]
    protected OptiTwoStateAnimationController m_Animation;
    [SerializeField]
    protected Transform m_MountTransformOff;

    protected bool m_State;
    /// <summary>
    /// Non-null only while a character is mounted; FixedUpdate polls it.
    /// </summary>
    protected BehaviourModelBase m_CharacterBehaviouModel;


    protected void FixedUpdate()
    {
        if (m_CharacterBehaviouModel != null)
        {
            // Polls only on frames divisible by five, such as 0, 5 and 10.
            if (AdvancedTime.Instance.GetFrame() % 5 == 0)
            {
                bool state = m_CharacterBehaviouModel.GetCurModel() is StandardDraggingPlacementModel;

                if (state == false)
                {
                    if (m_CharacterBehaviouModel.GetCurModel() is CharacterIdleAfterMountOrSnapPlacementModel)
                    {
                        m_CharacterBehaviouModel.Run<Snapper>(delegate (Snapper s)
                        {
                            SnapperHolder sh = s.GetSnapperHolder();

                            if (sh is SnapperHolderAnimation)
                            {
                                // Only a SnapperHolderAnimation holder can turn the state on here;
                                // any other holder leaves it false.
                                state = ((SnapperHolderAnimation)sh).IsLooseWeight();
                            }
                        });
                    }
                }

                if (state != m_State)
                {
                    m_State = state;
                    m_Animation.Play(state, false);
                }
            }
        }
    }
    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);
        m_State = true;
        m_Animation.Play(m_State, false);
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
        m_State = false;
        m_Animation.Play(m_State, false);
    }

    public override void OnMountedSilent(CharacterTrigger trigger)
    {
        base.OnMountedSilent(trigger);
        m_CharacterBehaviouModel = trigger.GetParentCharacter().GetComponent<BehaviourModelBase>();
        m_MountTransformOff.gameObject.SetActive(false);
        trigger.GetParentCharacter().Run<BehaviourDecisionBase>(delegate (BehaviourDecisionBase d)
        {
            d.Get<ChainedDecisionType>().SetOn(true);
        });
    }

    public override void OnUnMounted(CharacterTrigger ct)
    {
        base.OnUnMounted(ct);
        m_CharacterBehaviouModel = null;
        m_MountTransformOff.gameObject.SetActive(true);
        ct.GetParentCharacter().Run<BehaviourDecisionBase>(delegate (BehaviourDecisionBase d)
        {
            d.Get<ChainedDecisionType>().SetOn(false);
        });
        m_State = false;
        m_Animation.Play(m_State, false);
    }

    public override void ResetState()
    {
        base.ResetState();
        m_State = false;
        m_Animation.Play(m_State, true);
    }
}
