/*
 * Builds coloured diamond assets from the inspector button. ExportAll pairs six colour palettes
 * with their names. Then, for each palette, it recolours the six parts "p1" to "p6" of every child
 * diamond, clones each diamond, packs each clone with DiamondMeshExporter under the colour name,
 * and destroys the clone. Awake and OnDestroy register and unregister the shared Instance.
 * GetColor returns one fixed entry of the palette that matches a diamond colour.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;

public class MultiDiamondMeshExporter : AdvancedMonoBehaviour
{
    public static MultiDiamondMeshExporter Instance;

    /// <summary>
    /// Each palette needs at least six entries, because parts p1 to p6 read indices 0 to 5.
    /// GetColor reads index 1.
    /// </summary>
    public Color32[] m_ColorsPurple;
    public Color32[] m_ColorsGreen;
    public Color32[] m_ColorsYellow;
    public Color32[] m_ColorsRed;
    public Color32[] m_ColorsBlue;
    public Color32[] m_ColorsTurq;

    private List<GameObject> m_Diamonds = new List<GameObject>();
    private List<GameObject> m_DiamondCopies = new List<GameObject>();

    private List<Color32[]> m_Colors;
    private List<string> m_ColorNames;

    protected void Awake()
    {
        InstanceStart(ref Instance);
    }

    protected void OnDestroy()
    {
        InstanceStop(ref Instance);
    }

    [Button("ExportAll")]
    public void ExportAll()
    {  
        // These two lists are matched by index, so their order must stay the same. Building them
        // on each call picks up palette edits made in the inspector.
        m_Colors = new List<Color32[]>() { m_ColorsPurple, m_ColorsGreen, m_ColorsYellow, m_ColorsRed, m_ColorsBlue, m_ColorsTurq };
        m_ColorNames = new List<string>() { "Purple", "Green", "Yellow", "Red", "Blue","Turq" };
        // Clearing first stops a repeated export from handling the diamonds twice.
        m_Diamonds.Clear();
        m_DiamondCopies.Clear();
        ExportAllDiamonds();
    }

    private void ExportAllDiamonds()
    {
        // All direct children are collected before any clone is made. Clones become children of
        // this same object, so they are never treated as originals.
        foreach (Transform t in this.transform)
        {
            m_Diamonds.Add(t.gameObject);
        }
        Debug.Log("MAIN DIAMONDS COUNT: " + m_Diamonds.Count);

        for (int colorIndex = 0; colorIndex < m_ColorNames.Count; colorIndex++)
        {
            foreach (GameObject dia in m_Diamonds)
            {
                for (int i = 1; i <= 6; i++)
                {
                    // Part pN gets palette entry N-1. For example, p3 takes the palette's index 2.
                    dia.transform.Find("p" + i).GetComponent<SVGImporter.SVGRenderer>().color = m_Colors[colorIndex][i-1];
                }
                // The clone keeps the colours just applied. The original is recoloured again on
                // the next palette pass.
                GameObject dcopy = Instantiate(dia, gameObject.transform);
                dcopy.name = dia.name;
                m_DiamondCopies.Add(dcopy);
            }

            // Going backwards means RemoveAt never shifts an entry that has not been visited yet.
            // The list ends up empty before the next colour.
            for (int i = m_DiamondCopies.Count - 1; i >= 0; i--)
            {
                m_DiamondCopies[i].AddComponent<DiamondMeshExporter>().Pack(m_ColorNames[colorIndex]);
                DestroyImmediate(m_DiamondCopies[i]);
                m_DiamondCopies.RemoveAt(i);
            }

            Debug.Log("Created " + m_ColorNames[colorIndex]+ " assets!");
        }
        Debug.Log("Done creating assets");
    }

    public Color GetColor(Diamond.DiamondColors c) {
        // Enum values not handled below leave the colour white.
        Color color = Color.white;
        // The index is fixed at 1, so every colour returns its palette's second entry.
        int scale = 1;
        switch (c) {
            case Diamond.DiamondColors.Purple:
                color = m_ColorsPurple[scale];
                break;
            case Diamond.DiamondColors.Blue:
                color = m_ColorsBlue[scale];
                break;
            case Diamond.DiamondColors.Green:
                color = m_ColorsGreen[scale];
                break;
            case Diamond.DiamondColors.Red:
                color = m_ColorsRed[scale];
                break;
            case Diamond.DiamondColors.Turq:
                color = m_ColorsTurq[scale];
                break;
            case Diamond.DiamondColors.Yellow:
                color = m_ColorsYellow[scale];
                break;
        }
        return color;
    }

}
