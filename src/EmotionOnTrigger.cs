/*
 * Makes a character react when this object, while held, touches its hat trigger. A facial
 * expression plays unless the character's sound is playing, and optionally its eyes close until
 * the trigger leaves.
 */
using UnityEngine;

public class EmotionOnTrigger : MonoBehaviour {
    public bool m_CloseEyes;
    public ExpressionType m_Emotion;
    
    void OnTriggerEnter2D(Collider2D c)
    {
        // Reacts only while this object's MovingObject is pressed.
        if (!GetComponent<MovingObject>().m_Pressed) return;
        HatTrigger ht = c.GetComponent<HatTrigger>();
        if(ht!=null)
        {
            CharacterSound sound = ht.GetParentCharacter().GetComponent<CharacterSound>();
            // The expression is skipped while the character's sound plays, but the eyes may still
            // close.
            if(!sound.IsPlayingSound())
                ht.GetParentCharacter().m_Emotions.PlayFacialExpressionFast(m_Emotion);
            if (m_CloseEyes)
            {
                ht.GetParentCharacter().transform.Find("Body1/Spine1/Spine2/Spine3/Head 1/Eyes").GetComponent<Animator>().SetBool("Close", true);
            }
        }
    }

    void OnTriggerExit2D(Collider2D c)
    {
        // Exit does not check the pressed state, so the eyes reopen even after the object was let
        // go.
        HatTrigger ht = c.GetComponent<HatTrigger>();
        if (ht != null)
        {
            if (m_CloseEyes)
            {
                ht.GetParentCharacter().transform.Find("Body1/Spine1/Spine2/Spine3/Head 1/Eyes").GetComponent<Animator>().SetBool("Close", false);
            }
        }
    }
}
