/*
 * Registers PapugaGravityPlacementModel under the "PostDrag" key, with a null third argument.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class PapugaBehaviourModel : PrimitiveCharacterBehaviourModel
{
    public PapugaBehaviourModel()
    {
        Add("PostDrag", typeof(PapugaGravityPlacementModel), null);
    }
}
