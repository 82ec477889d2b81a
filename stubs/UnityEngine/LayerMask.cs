// Stand-in for Unity's LayerMask (UnityEngine): a bit mask of layers, interchangeable with int.
using System;

namespace UnityEngine
{
  [Serializable]
  public struct LayerMask
  {
    public int m_Mask;

    public static implicit operator int(LayerMask mask)
    {
      return mask.m_Mask;
    }

    public static implicit operator LayerMask(int intVal)
    {
      LayerMask mask;
      mask.m_Mask = intVal;
      return mask;
    }
  }
}
