/*
 * Mount data asset that adds flip and mirroring flags, with mirroring on by default.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(fileName = "ArmsUp Mount Data", menuName = "GamePlay/ArmsUp Mount Object", order = 1)]
public class DataArmsUpMount : DataMount
{
    [FoldoutGroup("Mount Data")]
    public bool m_UseFlip;
    [FoldoutGroup("Mount Data")]
    public bool m_UseMirroring = true;
}
