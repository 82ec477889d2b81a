/*
 * Giant character type that adds nothing to CharacterBase.
 */
using UnityEngine;

public class GiantCharacter : CharacterBase
{
}
