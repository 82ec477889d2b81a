/*
 * Inspector-created asset describing a mount: its type, position, rotation and scale vectors, plus
 * effect, emotion and sound; subclasses add fields and mounts read it converted.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(fileName = "Mount Data", menuName ="GamePlay/Mount Object", order = 1)]
public class DataMount : DataObject
{
    [FoldoutGroup("Mount Data")]
    public MountType m_Type;
    [FoldoutGroup("Mount Data")]
    public Vector3 m_Position;
    [FoldoutGroup("Mount Data")]
    public Vector3 m_Rotation;
    [FoldoutGroup("Mount Data")]
    public Vector3 m_Scale;
    [FoldoutGroup("Mount Data")]
    public ParticleType m_EffectType;
    [FoldoutGroup("Mount Data")]
    public ExpressionType m_Emotion;
    /// <summary>
    /// Defaults to CastleSounds.Null.
    /// </summary>
    [FoldoutGroup("Mount Data")]
    public SoundType m_SoundType = new SoundType(CastleSounds.Null);
}
