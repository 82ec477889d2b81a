/*
 * Before the camera renders, calls PreRender on the ZetArrangerRegistrator found on
 * RegisterManager.
 */
using UnityEngine;

public class PrePostRender: MonoBehaviour
{
    protected void OnPreRender()
    {
        RegisterManager.Instance.GetComponent<ZetArrangerRegistrator>().PreRender();
    }

    protected void OnPostRender()
    {
    }
}
