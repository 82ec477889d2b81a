/*
 * Mouth eaters for animals. The base one accepts every food colour, and also objects named exactly
 * "MountHay" on top of the base food check. Both subclasses read the character from their own
 * GameObject. MouthFeja accepts only "Food"-tagged objects whose colour allows eating.
 */
using UnityEngine;

public class AnimalMouthEater : MouthEater
{
    protected override bool IsEdibleFood(FoodColor f)
    {
        return true;
    }

    protected override bool IsFood(GameObject g)
    {
        return base.IsFood(g) || g.name == "MountHay";
    }
}
public class AnimalMouthEaterSmall : AnimalMouthEater
{
    public override CharacterBase m_Character
    {
        get
        {
            return GetComponent<CharacterBase>(); ;
        }
    }
}
public class MouthFeja : AnimalMouthEater
{
    public override CharacterBase m_Character
    {
        get
        {
            return GetComponent<CharacterBase>();
        }
    }

    protected override bool IsEdibleFood(FoodColor f)
    {
        return f.m_CanBeEaten;
    }

    protected override bool IsFood(GameObject g)
    {
        return g.CompareTag("Food");
    }
}
