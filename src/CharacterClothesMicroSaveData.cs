/// <summary>
/// Save record for CharacterClothes holding the worn clothes id, where -1 means none.
/// </summary>
public class CharacterClothesMicroSaveData : StateMicroSaveData
{
    public int ClothesId;
}
