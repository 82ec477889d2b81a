// Stand-in for the phone vibration plugin's Vibration (global namespace): no motor here; the last request is kept so it can be read back.
public static class Vibration
{
  public static long[] LastPattern;
  public static int LastRepeat = -1;
  public static bool IsVibrating;

  public static void Vibrate(long[] pattern, int repeat)
  {
    LastPattern = pattern;
    LastRepeat = repeat;
    IsVibrating = true;
  }

  public static void Cancel()
  {
    IsVibrating = false;
  }
}
