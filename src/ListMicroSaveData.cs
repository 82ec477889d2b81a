/*
 * Parallel lists in which Data entry i is the state string for the type name at Type entry i.
 */
using System.Collections.Generic;

public class ListMicroSaveData : StateMicroSaveData
{
    public List<string> Type = new List<string>();
    public List<string> Data = new List<string>();
}
