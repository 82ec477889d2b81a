/*
 * Gives the UI Image its own copy of the material, writes the tracked transform's world position
 * into the named vector property every frame, and destroys the copy with the component.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetMaterialPositionToTransform : MonoBehaviour 
{
    public Image m_Image;
	public Material m_Material;
	public Transform m_Transform;
	public string m_Property;
	private Material m_Instance;

	private void Start()
	{
        m_Material = new Material(m_Material);
        m_Instance = m_Material;
        m_Image.material = m_Material;
    }

    void Update () 
	{
		m_Material.SetVector (m_Property, m_Transform.position);
    }

    private void OnDestroy()
    {
        if (m_Instance != null)
            Destroy(m_Instance);
    }
}
