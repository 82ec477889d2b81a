/*
 * An empty subclass of DataObject that adds no data of its own.
 */
using UnityEngine;

public class DataMovingObject : DataObject
{
}
