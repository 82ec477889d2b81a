/*
 * Primitive character behaviour model whose IdleGround key creates BabyIdlePlacementModel.
 */
using UnityEngine;

public class BabyBehaviourModel : PrimitiveCharacterBehaviourModel
{
    public BabyBehaviourModel() : base()
    {
        Add("IdleGround", typeof(BabyIdlePlacementModel));
    }
}
