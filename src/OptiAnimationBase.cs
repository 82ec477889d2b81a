/*
 * Empty MonoBehaviour that is the common base type of OptiMomentFactorAnimation and
 * OptiTwoStateAnimationController.
 */
using UnityEngine;

public class OptiAnimationBase : MonoBehaviour
{
    
}
