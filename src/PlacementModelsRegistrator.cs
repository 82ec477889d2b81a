/*
 * Adds nothing to the generic registry. Placement models are registered only through the base
 * key-based Register.
 */
using UnityEngine;

public class PlacementModelsRegistrator : RegisterManagerModuleBase<PlacementModelBase> {
}
