/*
 * Bottom holder that accepts any object no wider than m_AcceptableWidth, except characters and
 * objects tagged Clothes, Armor or HorseClothes. The tag and name lists are not consulted.
 */
using UnityEngine;

public class SnapperHolderAnySnapper : BottomSnapperHolder
{
    [SerializeField] protected float m_AcceptableWidth = 1000f;

    protected override bool CanSnapOnlyObjectTest(Snapper snapper)
    {
        ObjectBase o = snapper.GetParentObject();
        // Expects the snapper's object to carry an ObjectBottom. The default width of 1000 lets
        // almost anything through.
        if (o.GetComponent<ObjectBottom>().GetWidth() > m_AcceptableWidth) return false;
        if (o.GetComponent<CharacterBase>() != null) return false;
        switch (snapper.GetParentObject().tag)
        {
            case "Clothes": return false;
            case "Armor": return false;
            case "HorseClothes": return false;
            default: return true;
        }
    }
}
