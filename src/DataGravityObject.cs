/// <summary>
/// Gravity settings for an object: fall on start, gravity disabled, and picked and dropped sounds.
/// </summary>
public class DataGravityObject : DataMovingObject
{
    public bool m_FallOnStart;
    public bool m_DisabledGravity;
    public SoundType m_PickedSound = new SoundType(PickSounds.Pick);
    public SoundType m_DropedSound = new SoundType(DropSounds.Drop);
}
