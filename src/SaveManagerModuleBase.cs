/*
 * Empty base class that SaveModuleBase derives from; it declares no members.
 */
using UnityEngine;

public class SaveManagerModuleBase
{
}
