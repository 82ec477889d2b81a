/*
 * Object creator whose pointer-down action does nothing; creation goes only through
 * CreateObjectOwn.
 */
using UnityEngine;

public class KepyklaIC : ObjectInstanceCreator
{
    public override void ActionDown(Vector3 mousePosition, int index) {
    }

    public GameObject CreateObjectOwn(GameObject source) {
        return CreateObject(source);
    }
}
