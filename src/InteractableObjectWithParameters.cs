/*
 * Holds one parameter asset and returns it cast to the requested type, or null when it is unset or
 * of another type.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;

public class InteractableObjectWithParameters : InteractableObject
{
    [SerializeField] DataObject m_ParameterObject;
    
    public T GetConvertedParameters<T>() where T : DataObject
    {
        if (m_ParameterObject == null)
            return null;
        
        if(!(m_ParameterObject is T))
            return null;

        return (T) m_ParameterObject;
    }

    public void SetParameters(DataObject prm)
    {
        m_ParameterObject = prm;
    }
}
