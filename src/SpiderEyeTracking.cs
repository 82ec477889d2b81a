/*
 * Turns two eye transforms each frame toward the last entry in the registry of dragged objects.
 * Each eye's z rotation is set to 180 plus the angle from the eye to the target. A press plays a
 * neutral expression and starts two endless coroutines: random eye jumps every 0.5–1.5 s and a Wow
 * expression every 3 s. A release or a reset stops both coroutines, and a release also plays a
 * sound and sets both eyes to a fixed angle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class SpiderEyeTracking : InteractableObject
{

    private Transform m_LeftEye;
    private Transform m_RightEye;

    protected override void Init()
    {
        base.Init();

        // Update relies on these transforms, so Init must run first.
        m_LeftEye = this.transform.Find("Eyes/LeftOpen");
        m_RightEye = this.transform.Find("Eyes/RightOpen");
    }

    int m_LastRandom;
    void Update()
    {
        Dictionary<string, StandardDraggingPlacementModel> moveableObjects = RegisterManager.Instance.GetComponent<DragObjectsRegistrator>().GetObjects();
        if (moveableObjects.Count > 0)
        {
            // Takes the last entry in the dictionary's enumeration order.
            StandardDraggingPlacementModel toDrag = moveableObjects.Last().Value;
            float angle = GetRelativeAngle(((Vector2)m_LeftEye.position), ((Vector2)toDrag.GetTransform().position));
            RotateEye(true, false, angle);

            angle = GetRelativeAngle(((Vector2)m_RightEye.position), ((Vector2)toDrag.GetTransform().position));
            RotateEye(false, true, angle);
        }
    }

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);

        this.Run<CharacterEmotions>(e =>
            e.PlayExpression(ExpressionType.Neutral_NoSound, false, false)
        );
        StartCoroutine(JumpyEyes());
        StartCoroutine(LoopVocals());
    }

    public override void ActionUp(Vector3 mousePosition)
    {
        base.ActionUp(mousePosition);
        // Ends both endless loops started in ActionDown.
        StopAllCoroutines();
        SoundManager.Instance.CreateAudio(CastleSounds.Floor1.SpiderRelease, 0, false, transform);
        // This gives a z rotation of 30 on both eyes.
        RotateEye(true, true, -150);
        
    }

    private void RotateEye(bool left, bool right, float angle)
    {
        if (left)
        {
            m_LeftEye.localEulerAngles = new Vector3(0, 0,180 + angle);
        }
        if (right)
        {
            m_RightEye.localEulerAngles = new Vector3(0, 0, 180 + angle);
        }
    }

    private float GetRelativeAngle(Vector2 origin, Vector2 TouchPoint)
    {
        Vector2 diff = TouchPoint - origin;
        float Angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        // Maps atan2's range onto 0 to 360, so -90 becomes 270.
        Angle = Angle < 0 ? 360 + Angle : Angle;
        return Angle;
    }

    IEnumerator JumpyEyes()
    {
        while (true)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
            // With integer arguments, this returns a whole angle from 0 to 359.
            float angle = UnityEngine.Random.Range(0, 360);
            RotateEye(true, true, angle);
        }
    }

    IEnumerator LoopVocals()
    {
        while (true)
        {
            this.Run<CharacterEmotions>(e =>
                e.PlayExpression(ExpressionType.Wow, false, false)
            );
            yield return new WaitForSeconds(3f);
        }
    }

    public override void ResetState()
    {
        base.ResetState();
        StopAllCoroutines();
    }
}
