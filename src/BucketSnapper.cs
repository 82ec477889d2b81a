/*
 * Declares a Snapper subtype that adds no members of its own.
 */
using UnityEngine;

public class BucketSnapper : Snapper {
}
