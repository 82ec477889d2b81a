/*
 * Sets an object wandering in a zigzag inside a capsule area. The parameters hold speed, inertia,
 * change interval, exponent, area and speed-distance settings. Construct adds a RandomZigZagEntity
 * to the parent and copies the settings into it. When no parameters are given it uses defaults and
 * builds a 0.4-radius capsule at the object's position, clamped vertically into the current floor
 * rectangle. Destruct removes the capsule's GameObject and the entity.
 */
using System;
using UnityEngine.Assertions;

namespace UnityEngine
{
    public class ZigZagPlacementParams: PlacementModelBaseParams
    {
        public float m_Speed;
        public float m_InertionV;
        public float m_InertionNormalization;
        public int m_IterationsChangeTime;
        public PhysicsCapsule m_Area;
        public float m_Pow;
        /// <summary>
        /// These initial values remain only through the full constructor with checkDistance true;
        /// the default constructor and checkDistance false set both to zero.
        /// </summary>
        public float m_SpeedDistance = 0.3f;
        public float m_SpeedDistanceLimitation = 2.1f;

        public ZigZagPlacementParams()
        {
            m_Speed = 0.004f;
            m_InertionV = 0.15f;
            m_InertionNormalization = 0.03f;
            m_IterationsChangeTime = 50;
            m_Pow = 1;
            m_SpeedDistance = 0;
            m_SpeedDistanceLimitation = 0;
        }

        public ZigZagPlacementParams(int iterations, float speed, float inertionV, float inertionN, int iterationsTime,
                                     PhysicsCapsule area, float pow,bool checkDistance)
        {
            m_Speed = speed;
            m_InertionV = inertionV;
            m_InertionNormalization = inertionN;
            m_IterationsChangeTime = iterationsTime;
            m_Area = area;
            m_Pow = pow;

            if (!checkDistance)
            {
                m_SpeedDistance = 0;
                m_SpeedDistanceLimitation = 0;
            }
        }
    }
    public class StandardZigZagPlacementModel : StandardStaticPlacementModelBase
    {
        public override void Construct()
        {
            base.Construct();
            var re = m_Parent.gameObject.AddComponent<RandomZigZagEntity>();
            // A null parameter object casts to null and selects the defaults; an object of another
            // type throws.
            var p = (ZigZagPlacementParams)m_Parameters;
            if (p == null)
            {
                p = new ZigZagPlacementParams();
                var go = new GameObject();
                var col = go.AddComponent<PhysicsCapsule>();
                go.transform.position = GetTransform().position;
                var rect = CameraControll.Instance.GetCurrentFloorRect();
                var pos = GetTransform().position;
                // For example, a floor rectangle at y -2 with height 3 and an object at y 4 gives
                // y = 1, and the object itself is moved there too.
                pos.y = Mathf.Clamp(pos.y, rect.y,rect.y+rect.height);
                GetTransform().position = pos;
                go.transform.position = pos;
                col.SetRadius(0.4f);
                // Both capsule ends use the same transform, placed at the clamped point.
                col.SetEnds(go.transform, go.transform);
                p.m_Area = col;
            }

            re.m_Speed = p.m_Speed;
            re.m_InertionV = p.m_InertionV;
            re.m_InertionNormalization = p.m_InertionNormalization;
            re.m_IterationsChangeTime = p.m_IterationsChangeTime;
            // The body is set through SetBody, and Destruct later reads it back with GetBody to
            // destroy its GameObject.
            re.SetBody(p.m_Area);
            re.m_Pow = p.m_Pow;
            re.m_SpeedDistance = p.m_SpeedDistance;
            re.m_SpeedDistanceLimitation = p.m_SpeedDistanceLimitation;
        }

        public override void Destruct()
        {
            base.Destruct();
            // Any exception here, such as a missing entity, is swallowed so Destruct still
            // completes after base.Destruct has marked the model destructed.
            try
            {
                var re = m_Parent.gameObject.GetComponent<RandomZigZagEntity>();
                // The body's GameObject is destroyed whether it came from the parameters or was
                // built in Construct.
                Object.Destroy(re.GetBody().gameObject);
                Object.Destroy(re);
            }
            catch (Exception)
            {
                
            }
            
        }
    }
}
