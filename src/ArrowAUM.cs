/// <summary>
/// Arrow held up on a bow: the shot is held back while its character is dragged and taken up
/// again when it is put down.
/// </summary>
public class ArrowAUM : ArmsUpMount
{
    public static void StopBowShootAnimationIfNeeded(CharacterBase character)
    {
        character.Run<BehaviourDecisionBase>(d => d.Get<BowSpearDecisionType>()?.SetOn(false));
    }

    public static void StartBowShootAnimationIfNeeded(CharacterBase character)
    {
        character.Run<CharacterTriggerAnimationCenter>(c => c.HandsMountMade(true));
    }
}
