/*
 * Sets the griffin's eyes for an expression before running the shared emotion logic. Smile uses
 * Specific1, Pleasure closes the eyes, Mad or Warcry use Specific2, and every other type uses
 * Auto.
 */
using UnityEngine;

public class GriffinEmotions : CharacterEmotions
{
    protected override float Play(ExpressionType type, bool loop, bool silent, float time = 1.0F)
    {
        this.Run((CharacterEyes e) =>
        {
            if (type == ExpressionType.Smile)
            {
                e.SetAnimationState(CharacterEyesState.Specific1);
            }
            else if (type == ExpressionType.Pleasure)
            {
                e.SetAnimationState(CharacterEyesState.Closed);
            }
            else if (type == ExpressionType.Mad || type == ExpressionType.Warcry)
            {
                e.SetAnimationState(CharacterEyesState.Specific2);
            }
            else
            {
                e.SetAnimationState(CharacterEyesState.Auto);
            }
        });

        return base.Play(type, loop, silent, time);
    }
}
