/*
 * Margin added to the left starting x of the character row layout.
 */
using UnityEngine;

public class CharacterSelectionRefactorConstant
{
    public const float PrePostWidth = 0.4f;
}
