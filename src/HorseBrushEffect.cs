/*
 * Hair particle effect on a brushable object. DoEffect turns each HorseHairController child on
 * once per activation and moves it to the given position, and FinalizeEffect turns them all off.
 * m_Enabled records whether they are on; init, reset and load all return to the off state.
 */
using UnityEngine;

public class HorseBrushEffect : InteractableObject
{
    protected bool m_Enabled;

    public void DoEffect(Vector3 position)
    {
        RunChilds<HorseHairController, ObjectBase>(delegate (HorseHairController h)
        {
            if (!m_Enabled)
            {
                h.Enable(true, false);
            }
            h.transform.position = position;    
        });
        m_Enabled = true;
    }

    public void FinalizeEffect()
    {
        RunChilds<HorseHairController, ObjectBase>(delegate (HorseHairController h)
        {
            h.Enable(false, false);
        });
        m_Enabled = false;
    }


    protected override void Init()
    {
        FinalizeEffect();
    }

    public override void ResetState()
    {
        FinalizeEffect();
    }

    public override void PostLoad()
    {
        FinalizeEffect();
    }
}
