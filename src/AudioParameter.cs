/*
 * Typed wrappers around a single float. AudioElement picks the setting by subclass type and reads
 * Value.
 */
using UnityEngine;

public class AudioParameter
{
    public float Value;

    public AudioParameter(float v)
    {
        Value = v;
    }
}

public class AudioPitch : AudioParameter
{
    public AudioPitch(float v) : base(v)
    {
    }
}

public class Volume : AudioParameter
{
    public Volume(float v) : base(v)
    {
    }
}

public class RandomTime : AudioParameter
{
    /// <summary>
    /// Stores true as 1 and false as 0; AudioElement treats any value above 0.5 as on.
    /// </summary>
    public RandomTime(bool v) : base(v ? 1 : 0)
    {
    }
}

public class PauseStopTime : AudioParameter
{
    public PauseStopTime(float v) : base(v)
    {
    }
}

public class VolumeTime : AudioParameter
{
    public VolumeTime(float v) : base(v)
    {
    }
}

public class AudioDistance : AudioParameter
{
    public AudioDistance(float v) : base(v)
    {
    }
}
