/*
 * Base for object checks that share id and name sets across calls. TestObject runs the ObjectBase
 * checks and, for a DynamicObject, the parameters check, while TestPrefabInResources applies them
 * to a prefab loaded from Resources.
 */
using System.Collections.Generic;
using UnityEngine;


public class ObjectTest : ObjectTestBase
{
  protected HashSet<string> m_Ids = new HashSet<string>();
  protected HashSet<string> m_Names = new HashSet<string>();
  protected bool m_Fix;
  protected int m_Count;

  /// <summary>
  /// Only records the fix flag that ObjectBaseTest reads when renaming.
  /// </summary>
  public override void Do(bool fix)
  {
    m_Fix = fix;
  }

  protected void ObjectBaseTest(ObjectBase o)
  {
    if (o.GetComponents<ObjectBase>().Length > 1)
    {
      Debug.LogWarning("Object too many on name = " + o.GetSavePath() + " / " + o.GetId());
    }
    if (o.GetId() == string.Empty)
    {
      Debug.LogWarning("Object name = " + o.GetId() + " has no id");
    }
    if (m_Ids.Contains(o.GetId()))
    {
      Debug.LogWarning("Object id duplicate id = " + o.GetId() + " id = " + o.GetId());
    }
    m_Ids.Add(o.GetId());

    // A repeated name is renamed when fixing unless it already contains %. With name Box and
    // m_Count 5 the result is Box%05, and that new name is what gets added to m_Names.
    if (m_Names.Contains(o.name))
    {
      Debug.LogWarning("Object name duplicate name = " + o.GetSavePath() + " / " + o.name);

      if (m_Fix)
      {
        if (!o.name.Contains("%"))
        {
          o.name = o.name + "%0" + m_Count;
        }
      }
    }
    m_Names.Add(o.name);
  }

  protected void DynamicObjectTest(DynamicObject o)
  {
    if (o.Parameters() == null)
    {
      Debug.LogWarning("Dynamic object name = " + o.GetId() + " has no parameters");
    }
  }

  protected void TestObject(ObjectBase o)
  {
    ObjectBaseTest(o);
    if (o is DynamicObject)
    {
      DynamicObjectTest((DynamicObject)o);
    }
  }

  public void TestPrefabInResources(string path)
  {
    GameObject tr = Resources.Load<GameObject>(path);
    if (tr == null)
    {
      Debug.Log(path + " skipped");
      return;
    }
    // Only the prefab's root GameObject is searched for a DynamicObject.
    DynamicObject d = tr.GetComponent<DynamicObject>();
    if (d == null)
    {
      Debug.LogWarning("Prefab name = " + path + " has no dynamic object");
      return;
    }

    TestObject(d);
  }
}
