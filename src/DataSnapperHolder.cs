/*
 * Asset data for a snapper holder, read through its Parameters call: the tags and names it
 * accepts, and the particle effect and sound played on a snap.
 */
using UnityEngine;
using System.Collections.Generic;
using Sirenix.OdinInspector;

[CreateAssetMenu(fileName = "Snapper Holder Data", menuName = "GamePlay/Snappers/Snapper Holder", order = 1)]
public class DataSnapperHolder : DataObject
{
    [FoldoutGroup("Snapper Holder Data")]
    public List<string> m_SnapTags = new List<string>();
    [FoldoutGroup("Snapper Holder Data")]
    public List<string> m_SnapNames = new List<string>();
    [FoldoutGroup("Snapper Holder Data")]
    public ParticleType m_Effect;
    [FoldoutGroup("Snapper Holder Data")]
    public SoundType m_SnapSound = new SoundType(CastleSounds.Snap);
    [FoldoutGroup("Snapper Holder Data")]
    public List<Vector3> m_Offsets = new List<Vector3>();
}
