using System;

/// <summary>
/// Time in whole seconds since 1970-01-01 UTC.
/// </summary>
public static class EpochTime
{
  static readonly DateTime s_Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

  public static int GetTime()
  {
    return (int)(DateTime.UtcNow - s_Epoch).TotalSeconds;
  }
}
