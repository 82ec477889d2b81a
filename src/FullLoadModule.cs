/*
 * Adds nothing to LoadModuleBase. It is the shared base type of the load modules that parse a
 * complete save string.
 */
using UnityEngine;

public class FullLoadModule : LoadModuleBase {

}
