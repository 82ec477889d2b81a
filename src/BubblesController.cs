/*
 * Adds nothing to ParticlesController; BubblesEffect finds its bubble emitters by this type.
 */
using UnityEngine;

public class BubblesController : ParticlesController
{
}
