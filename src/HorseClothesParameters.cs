/// <summary>
/// For the horse named m_HorseName, stores head, neck and body transforms.
/// </summary>
[System.Serializable]
public class HorseClothesParameters
{
    public string m_HorseName;
    public TransformStruct m_HeadTransform;
    public TransformStruct m_NeckTransform;
    public TransformStruct m_BodyTransform;
}
