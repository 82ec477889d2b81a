/*
 * Ghost snapper whose character smiles every time it is released from a holder.
 */
using UnityEngine;

public class GhostSnapper : Snapper
{
    public override void OnReleased(SnapperHolder sh)
    {
        base.OnReleased(sh);
        GetComponent<CharacterBase>().m_Emotions.PlayFacialExpressionFast(ExpressionType.Smile);
    }
}
