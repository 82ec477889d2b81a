/*
 * Maps a dragon's expression type to eye and ear poses, then hands the same request to the shared
 * emotion logic, whose return value it passes on. Eyes use Specific1 for Pleasure or Drink,
 * Specific2 for Mad or Warcry, and Auto otherwise. Ears go back for Smile or Mad and idle
 * otherwise.
 */
using UnityEngine;

public class DragonEmotions : CharacterEmotions
{
    protected override float Play(ExpressionType type, bool loop, bool silent, float time = 1.0F)
    {
        Debug.Log("Play emotion " + type);

        this.Run((CharacterEyes e) =>
        {
            if (type == ExpressionType.Pleasure || type == ExpressionType.Drink)
            {
                e.SetAnimationState(CharacterEyesState.Specific1);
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


        // Mad reaches both Specific2 eyes and back ears. Warcry gets Specific2 eyes but idle ears.
        this.Run((DragonEars e) =>
        {
            if (type == ExpressionType.Smile || type == ExpressionType.Mad)
            {
                e.Play(DragonEarsType.Back);
            }
            else
            {
                e.Play(DragonEarsType.Idle);
            }
        });

        // The dragon-specific poses are set before this call, and its value is returned unchanged.
        return base.Play(type, loop, silent, time);
    }
}
