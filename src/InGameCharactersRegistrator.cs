/*
 * Adds nothing to CharacterRegistratorBase. MusicBandLogic queries it for every character whose
 * action animation must be refreshed.
 */
using UnityEngine;

public class InGameCharactersRegistrator : CharacterRegistratorBase {
}
