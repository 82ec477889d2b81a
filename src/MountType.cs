/// <summary>
/// Body slots an outfit item can attach to, valued from Hat at 0 through BodyOnlyNormalCharacter at
/// 16.
/// </summary>
public enum MountType
{
    Hat,
    Glasses,
    Beard,
    Shoes,
    Necklace,
    RightHand,
    LeftHand,
    BothHands,
    Instrument,
    Body,
    LeftLeg,
    RightLeg,
    Tooth,
    Gloves,
	Mouth,
	Ears,
	BodyOnlyNormalCharacter
}
