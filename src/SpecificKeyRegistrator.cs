/*
 * Registry that accepts any object type under keys the caller chooses. It adds nothing to the
 * generic base.
 */
using System;
using UnityEngine;

public class SpecificKeyRegistrator : RegisterManagerModuleBase<System.Object> {
}
