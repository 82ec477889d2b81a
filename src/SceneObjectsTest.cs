/*
 * Clears the inherited id, name and count records, runs TestObject on every active ObjectBase in
 * the loaded scenes, and logs how many were tested.
 */
using UnityEngine;

public class SceneObjectsTest : ObjectTest
{
    public override void Do(bool fix)
    {
        base.Do(fix);

        m_Ids.Clear();
        m_Names.Clear();
        m_Count = 0;

        ObjectBase[] objs = GameObject.FindObjectsOfType<ObjectBase>();
        for(int i = 0; i < objs.Length;i++)
        {
            TestObject(objs[i]);
        }

        Debug.Log("         ... Scene objects test. " + objs.Length + " objects in scene tested");

    }


}
