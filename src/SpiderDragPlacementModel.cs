using UnityEngine;

public class SpiderDragPlacementModel : StandardDraggingPlacementModel
{
    protected Transform m_PrevParent;

    public override void Construct()
    {
        //сохраняем трансформ родителя, что бы в конце драга вернуть его
        m_PrevParent = GetTransform().parent;
        base.Construct();
    }

    public override void Destruct()
    {
        base.Destruct();
        GetTransform().parent = m_PrevParent;
    }

    /// <summary>
    /// если указатель дальше 2 единиц от родителя по плоскости XY, 
    /// лишнее расстояние сжимается до его квадратного корня
    /// </summary>
    protected override void ProcessMovement(Vector3 mousePosition, bool instant) {
        //стандартное движение игрового объекта
       base.ProcessMovement(mousePosition, instant);
       
        Vector3 diference = mousePosition - m_PrevParent.position;
        float mPositionZ = GetTransform().position.z;
        diference.z = 0;
        float magnitude = diference.magnitude;
        float distance = 2f;
        if (magnitude > distance)
        {
            Vector3 d = diference / magnitude;
            diference = d * distance;
            diference += d*Mathf.Pow(magnitude-distance, 0.5f);
            Vector3 pos = m_PrevParent.position + diference;
            pos.z = mPositionZ;
            GetTransform().position = pos;
        }

    }

    protected override void MoveCamera(Vector3 worldPos)
    {
        float Xmag = 5f;
        
        Vector2 diference = worldPos - m_PrevParent.position;
        if (diference.magnitude > Xmag)
        {
            worldPos = GameObjectHelper.SetZ(m_PrevParent.position + (Vector3)(diference.normalized*Xmag), worldPos.z);
        }

        base.MoveCamera(worldPos);
    }
}
