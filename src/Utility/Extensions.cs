using UnityEngine;

namespace Utility
{
    /// <summary>
    /// Small helpers for engine types.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Height of the polygon collider's top above its transform: the highest point of its outline,
        /// with the offset and the scale of its transform.
        /// </summary>
        public static float GetPolygonColliderMaxY(PolygonCollider2D collider)
        {
            float max = float.MinValue;
            for (int i = 0; i < collider.pathCount; i++)
            {
                foreach (Vector2 p in collider.GetPath(i))
                    max = Mathf.Max(max, p.y);
            }
            if (max == float.MinValue)
                max = 0f;
            return (max + collider.offset.y) * collider.transform.lossyScale.y;
        }
    }
}
