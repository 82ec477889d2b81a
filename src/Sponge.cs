/*
 * The same inherited dragging behavior as soap, also on BubblesEffect targets.
 */
using UnityEngine;

public class Sponge : LoopSoundWhileDraggingWithInteractionTargets<BubblesEffect>
{

}
