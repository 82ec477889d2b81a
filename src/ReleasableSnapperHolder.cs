/*
 * Swaps objects: releasing a new matching object over this holder ejects the held one to the
 * ground and snaps the new one in its place. CanSnap accepts only an object that is pressed and
 * has a listed tag or name. It must also not already be this holder's child or parent, and not
 * already be registered with this holder.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ReleasableSnapperHolder : SnapperHolder
{
    protected override bool CanSnap(Snapper snapper)
    {
        if (snapper == null)
        {
            return false;
        }

        if (snapper.m_Pressed == false)
        {
            return false;
        }

        if (!m_Parameters.m_SnapTags.Contains(snapper.tag) && !m_Parameters.m_SnapNames.Contains(snapper.name))
        {
            return false;
        }

        if (HasChild(snapper.transform))
        {
            return false;
        }

        if (transform.parent == snapper.transform)
        {
            return false;
        }

        // Prevents a second release handler being registered for the same holder.
        if (snapper.m_ExtraUpEvent.ContainsKey(gameObject))
        {
            return false;
        }

        return true;
    }

    protected override void AddSnapDelegate(Snapper snapper)
    {
        m_SnapTargets.Add(snapper);
        snapper.AddEvent(ActionType.Up, gameObject, () =>
        {
            //release the snapped object, make it be dropped.
			if (m_SnappedObjects[0] != null)
			{
				Snapper tempSnap = m_SnappedObjects [0];
                Vector3 oldPos = transform.position;
				// The ejected object lands at the holder's x. Its height is that of its m_Parent's
				// parent plus that parent's ObjectBottom centre, and its z is 0.1 lower than the
				// holder's.
				Vector3 startPos = tempSnap.m_Parent.transform.parent.transform.position;
				startPos.x = transform.position.x;
				startPos.y = startPos.y + tempSnap.m_Parent.transform.parent.GetComponent<ObjectBottom>().m_Center.y;
				startPos.z = transform.position.z - 0.1f;
                oldPos.z = oldPos.z - 0.1f;
				tempSnap.RemoveEvent (ActionType.Down, tempSnap.gameObject);
                Release(tempSnap);
                // Running the trigger entry again lets the ejected object be registered as a snap
                // target later.
                OnTriggerEnter2D(tempSnap.GetComponent<Collider2D>());
				TweenPosition.Begin(tempSnap.gameObject, 0.5f, startPos, oldPos, () =>
				{
					// Gravity is applied only after the half-second tween has finished.
					tempSnap.GetComponent<GravityObject>().ApplyGravity();
				},UITweener.Method.EaseIn);
			}
            
            Snap(snapper);
            OnSnapped(snapper);

        }, m_Parameters.m_MinimumDistanceToSnap);
    }
}
