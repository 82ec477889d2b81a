/*
 * Runs groups of object checks over the loaded scene. RuntimeFix applies only the dynamic object
 * name fix, DoTest runs eight report-only tests, and RefreshAllPhysicBodies calls Refresh on each
 * PhysicsBody found.
 */
using System.Collections.Generic;
using UnityEngine;


public class ObjectValidityTests
{
  protected List<ObjectTestBase> m_Tests = new List<ObjectTestBase>();

  public void RefreshAllPhysicBodies()
  {
    PhysicsBody[] ps = Object.FindObjectsOfType<PhysicsBody>();
    foreach (PhysicsBody p in ps)
    {
      p.Refresh();
    }
  }

  public void RuntimeFix()
  {
    m_Tests.Clear();
    m_Tests.Add(new DynamicObjectNameTest());
    Debug.Log("Validation ...");
    foreach (ObjectTestBase t in m_Tests)
    {
      t.Do(true);
    }
  }

  public void DoTest()
  {
    m_Tests.Clear();
    m_Tests.Add(new SnapperHoldersTest());
    m_Tests.Add(new PrefabsObjectsTest());
    m_Tests.Add(new MountsTest());
    m_Tests.Add(new SnappersTest());
    m_Tests.Add(new PhysicsTest());
    m_Tests.Add(new CharacterTest());
    m_Tests.Add(new InteractablesTest());
    m_Tests.Add(new AudioControllerTest());
    Debug.Log("Validation test ...");

    // Each test is called through both Do overloads, so whichever one a test overrides is run.
    foreach (ObjectTestBase t in m_Tests)
    {
      t.Do();
      t.Do(false);
    }
  }

}

public class Testing : AdvancedMonoBehaviour
{

}
