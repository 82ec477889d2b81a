/*
 * Giant rock type that adds nothing to GiantCharacter.
 */
using UnityEngine;

public class GiantRock : GiantCharacter
{
}
