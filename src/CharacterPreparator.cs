/*
 * Replaces this placeholder with a configured character. Create instantiates the source prefab at
 * this object's position, rotation and parent, assigns the dynamic-object and character
 * parameters, and uses the character data asset's name as the id. It then destroys the
 * placeholder. Create runs at Start when auto is set, or from an inspector button.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class CharacterPreparator : AdvancedMonoBehaviour
{
    [SerializeField]
    protected bool m_Auto;

    [SerializeField]
    protected DataDynamicObject m_DynamicObjectParameters;

    [SerializeField]
    protected DataCharacter m_Parameters;

    [SerializeField]
    protected GameObject m_Source;

    public override void Start()
    {
        if (m_Auto)
        {
            Create();
        }
    }

    public GameObject Create()
    {
        GameObject temp = Instantiate(m_Source, transform.position, transform.rotation, transform.parent);
        DynamicObject partDynamicObject = temp.GetComponent<DynamicObject>();
        partDynamicObject.SetParameters(m_DynamicObjectParameters);
        partDynamicObject.SetId(m_Parameters.name);
        temp.GetComponent<CharacterBase>().SetParameters(m_Parameters);

        GameObjectHelper.Destroy(gameObject);

        return temp;
    }

    [Button("Create")]
    public void CreateObject()
    {
        Create();
    }
}
