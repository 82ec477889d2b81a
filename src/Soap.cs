/*
 * A dragged tool acting on BubblesEffect targets; all of its behavior is inherited.
 */
using UnityEngine;

public class Soap : LoopSoundWhileDraggingWithInteractionTargets<BubblesEffect>
{

}
