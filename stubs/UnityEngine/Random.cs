// Stand-in for Unity's Random (UnityEngine): a seedable xorshift128 generator, the same sequence for the same seed.
namespace UnityEngine
{
  public static class Random
  {
    private static uint s_X;
    private static uint s_Y;
    private static uint s_Z;
    private static uint s_W;

    static Random()
    {
      InitState((int)System.DateTime.Now.Ticks);
    }

    public static void InitState(int seed)
    {
      uint s = (uint)seed;
      s_X = s;
      s_Y = s_X * 1812433253u + 1u;
      s_Z = s_Y * 1812433253u + 1u;
      s_W = s_Z * 1812433253u + 1u;
      if ((s_X | s_Y | s_Z | s_W) == 0u)
        s_W = 1u;
    }

    private static uint NextUInt()
    {
      uint t = s_X ^ (s_X << 11);
      s_X = s_Y;
      s_Y = s_Z;
      s_Z = s_W;
      s_W = s_W ^ (s_W >> 19) ^ t ^ (t >> 8);
      return s_W;
    }

    // a float in [0, 1], both ends included
    public static float value
    {
      get { return (NextUInt() & 0x7FFFFFu) / 8388607f; }
    }

    // a float in [min, max], both ends included
    public static float Range(float min, float max)
    {
      return min + (max - min) * value;
    }

    // an int in [min, max): max is excluded unless it equals min
    public static int Range(int min, int max)
    {
      if (min == max)
        return min;
      if (min < max)
        return min + (int)(NextUInt() % (uint)(max - min));
      return min - (int)(NextUInt() % (uint)(min - max));
    }
  }
}
