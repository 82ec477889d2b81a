using System.Collections.Generic;
using System.Diagnostics;

/// <summary>
/// Named time measures: Start a measure, Stop it, and Get its last duration in milliseconds.
/// </summary>
public static class Benchmark
{
  protected class Measure
  {
    public Stopwatch Watch = new Stopwatch();
    public int Level;
  }

  static Dictionary<string, Measure> s_Measures = new Dictionary<string, Measure>();

  /// <summary>
  /// Starts (again) the measure of the given name; level is the nesting level it is kept with.
  /// </summary>
  public static void Start(string name, int level)
  {
    Measure m;
    if (!s_Measures.TryGetValue(name, out m))
    {
      m = new Measure();
      s_Measures[name] = m;
    }
    m.Level = level;
    m.Watch.Reset();
    m.Watch.Start();
  }

  public static void Stop(string name)
  {
    Measure m;
    if (s_Measures.TryGetValue(name, out m))
      m.Watch.Stop();
  }

  /// <summary>
  /// Milliseconds the measure took (or has taken so far, while it runs).
  /// </summary>
  public static long Get(string name)
  {
    Measure m;
    if (s_Measures.TryGetValue(name, out m))
      return m.Watch.ElapsedMilliseconds;
    return 0;
  }
}
