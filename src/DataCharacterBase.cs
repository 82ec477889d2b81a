/*
 * Character base asset data for GUI placement, mouth art, hat offset and emotion sounds, plus two
 * round-robin sound pickers: one holds clips and the other holds resource names loaded on demand.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using SVGImporter;
using UnityEngine;

[Serializable]
public class SoundList
{
    public List<AudioClip> m_Sounds = new List<AudioClip>();
    private int m_Index;

    public AudioClip GetSound()
    {
        // The index advances before use, so with three clips successive calls return entries 1, 2,
        // 0, 1; a null entry returns null without trying the next one.
        m_Index++;

        if (m_Sounds != null && m_Sounds.Count > 0) {
            int index = m_Index % m_Sounds.Count;

            if (m_Sounds[index] != null) {
                return m_Sounds[index];
            }
        }

        return null;
    }
}

[Serializable]
public class SoundNameList
{
    public List<string> m_Sounds = new List<string>();
    private int m_Index;

    public AudioClip GetSound()
    {
        m_Index++;

        if (m_Sounds != null && m_Sounds.Count > 0) {
            int index = m_Index % m_Sounds.Count;

            if (m_Sounds[index] != null) {
                // Each name is loaded as a GameObject from Resources under Audio/, and its
                // AudioSource clip is returned; a missing resource yields null.
                GameObject go = (GameObject)Resources.Load("Audio/" + m_Sounds[index]);

                if (go != null) {
                    return go.GetComponent<AudioSource>().clip;
                }
            }
        }

        return null;
    }
}

[CreateAssetMenu(fileName = "Character Base Data", menuName = "GamePlay/Character Base", order = 1)]
public class DataCharacterBase : DataGravityObject
{
    [FoldoutGroup("Character Data")]
    public Vector3 m_PositionInGUICorrection;
    [FoldoutGroup("Character Data")]
    public float m_WidthInGUI = 1.5f;
    [FoldoutGroup("Character Data")]
    public Sprite[] m_MouthSprites;
    [FoldoutGroup("Character Data")]
    public SVGAsset[] m_MouthSVG;
    [FoldoutGroup("Character Data")]
    public SoundList[] m_EmotionSound;
    [FoldoutGroup("Character Data")]
    public SoundNameList[] m_EmotionSoundNames;
    [FoldoutGroup("Character Data")]
    public Vector2 m_HatOffset;
}
