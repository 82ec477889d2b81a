/*
 * Names Unity's 32 layer indices and reads or writes a GameObject's layer through that enum. It
 * also holds serializable records for spawned objects: GameElement links an ID to an object and
 * its InteractableObject components, seen as IDataLoader. InstanceCreatorData groups the elements
 * made by one ObjectInstanceCreator and assigns their IDs. GameElementData and InterfaceData are
 * plain records for serialized element and interface data.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Sets and reads the layers of game objects
/// </summary>
public static class LayerManager
{
    /// <summary>
    /// Each value equals a Unity layer index from 0 to 31, which is what lets SetLayer and GetLayer
    /// use plain int casts.
    /// </summary>
    public enum Layers
    {
        Default = 0,
        TransparentFX = 1,
        IgnoreRaycast = 2,
        Hidden1 = 3,
        Water = 4,
        UI = 5,
        Hidden2 = 6,
        Hidden3 = 7,
        Inactive = 8,
        Pressed = 9,
        MountPressed = 10,
        SnapperPressed = 11,
        CharacterTrigger = 12,
        MinoCharacterTrigger = 13,
        Free3 = 14,
        Free4 = 15,
        Free5 = 16,
        Free6 = 17,
        Free7 = 18,
        Free8 = 19,
        NotSet = 20,
        Free10 = 21,
        Free11 = 22,
        Free12 = 23,
        Free13 = 24,
        Free14 = 25,
        Free15 = 26,
        GroundForFlyers = 27,
        GroundCharacter = 28,
        GroundShelf = 29,
        GroundTable = 30,
        Ground = 31
    }

    /// <summary>
    /// Set the Layer of g to the given layer
    /// </summary>
    public static void SetLayer( GameObject g, Layers layer )
    {
        g.layer = ( int )layer;
    }

    /// <summary>
    /// Gets the Layer of g
    /// </summary>
    public static Layers GetLayer( GameObject g )
    {
        return ( Layers )g.layer;
    }
}

[System.Serializable]
public class GameElement
{
    public int m_ID;
    public GameObject m_Object;
    public List<IDataLoader> m_Interface;
}

[System.Serializable]
public class InstanceCreatorData
{
    public int m_ID;
    public ObjectInstanceCreator m_Parent;

    public List<GameElement> m_Elements = new List<GameElement>();

    public InstanceCreatorData( ObjectInstanceCreator i, int id )
    {
        m_Parent = i;
        m_ID = id;
    }

    public void AddInstance( GameObject g, int objectID )
    {
        GameElement pElement = new GameElement();
        // ID = creator ID + elements already added + objectID * 1000. Example: creator 5 with 2
        // elements and objectID 3 gives 5 + 2 + 3000 = 3007.
        pElement.m_ID        = m_ID + m_Elements.Count + objectID * 1000;
        // Every InteractableObject component on the object is kept, upcast to IDataLoader.
        pElement.m_Interface = System.Array.ConvertAll<InteractableObject, IDataLoader>( g.GetComponents<InteractableObject>(), x => x ).ToList();
        pElement.m_Object    = g.gameObject;
        m_Elements.Add( pElement );
    }
}

[System.Serializable]
public class GameElementData
{
    public int id;
    public float3 p;
    public List<string> o = new List<string>();
}

[System.Serializable]
public class InterfaceData
{
    public int id;
    public string d;

    public InterfaceData( int i, string data )
    {
        id = i;
        d  = data;
    }
}
