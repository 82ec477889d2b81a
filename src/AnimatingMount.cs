/*
 * Mount whose Parameters returns its data converted to DataAnimatingMount.
 */
using UnityEngine;

public class AnimatingMount : Mount
{
    public DataAnimatingMount Parameters()
    {
        return GetConvertedParameters<DataAnimatingMount>();
    }
}
