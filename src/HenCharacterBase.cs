/*
 * Hen character that uses the hen emotion controller and registers the Animator from itself or a
 * parent as its emotion player.
 */
using UnityEngine;

public class HenCharacterBase : CharacterBase
{
    public override void Start()
    {
        base.Start();
        m_Emotions = new CharacterEmotionsHen(this);
    }

    public override void InitComponents()
    {
        base.InitComponents();

        m_Components[(int)ComponentType.EmotionPlayer]= this.GetComponentInParent<Animator>();
    }
}
