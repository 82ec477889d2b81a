/*
 * Holds a single public Coroutine reference and nothing else.
 */
using UnityEngine;

public class AnimationLayerEntity
{
    public Coroutine m_Coroutine;
}
