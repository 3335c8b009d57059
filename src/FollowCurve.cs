/*
 * Generates a row of InvisibleObject copies from point1 towards point2, bent by three animation
 * curves. While the player is inside its trigger, it fades them in one after another, so a single
 * object seems to travel the path. Generate and Clear run from the context menu and rebuild the
 * followers list that Update and the trigger handlers index into. The gizmo draws the same
 * positions that Generate uses.
 */
using System.Collections.Generic;
using UnityEngine;

public class FollowCurve : MonoBehaviour, ITriggerEnterHandler, ITriggerExitHandler
{
    [SerializeField] private Transform point1;
    [SerializeField] private Transform point2;
    [SerializeField] private int amountOfObjects;
    [SerializeField] private InvisibleObject follower;
    
    /// <summary>
    /// Filled by Generate and read by Next and OnTriggerExit. Both index into it, so it must hold
    /// at least one object whenever the player uses the trigger.
    /// </summary>
    [SerializeField] private List<InvisibleObject> followers;

    [Header("Curves")]
    [SerializeField] private float curveStrength = 1f;
    [SerializeField] private float rotationStrength = 1f;
    [SerializeField] private AnimationCurve curveX;
    [SerializeField] private AnimationCurve curveY;
    [SerializeField] private AnimationCurve curveZ;
    
    [Header("Animation")]
    [SerializeField] private float intervalTime = 0.5f;
    private float _intervalTimer;

    private bool _active;
    /// <summary>
    /// Index of the single follower currently faded in; Next advances it and wraps back to 0 after
    /// the last one.
    /// </summary>
    private int _currentFollower;

    private void Update()
    {
        if (!_active)
            return;

        _intervalTimer += Time.deltaTime;

        if (_intervalTimer < intervalTime)
            return;

        Next();

        // The timer resets to zero instead of subtracting intervalTime, so any overshoot in that
        // frame is dropped.
        _intervalTimer = 0f;
    }

    private void Next()
    {
        followers[_currentFollower].Hide();
        
        _currentFollower++;

        if (_currentFollower >= followers.Count)
        {
            _currentFollower = 0;
        }
        
        followers[_currentFollower].Show();
    }

    [ContextMenu("Clear")]
    public void Clear()
    {
        foreach (var spawnedFollower in followers)
        {
            DestroyImmediate(spawnedFollower.gameObject);
        }
        
        followers.Clear();
    }

    [ContextMenu("Generate")]
    public void Generate()
    {
        Clear();
        
        var direction = point2.localPosition - point1.localPosition;
        // Objects are spaced evenly from one step past point1 up to point2. With point1 at the
        // origin, point2 at (0,0,10) and 5 objects, the step is 2, the base positions are z = 2,
        // 4, 6, 8, 10, and the curves are sampled at 0, 0.2, 0.4, 0.6 and 0.8.
        var stepDistance = Vector3.Distance(point1.localPosition, point2.localPosition) / amountOfObjects;
        
        for (int i = 0; i < amountOfObjects; i++)
        {
            var xOffset = curveX.Evaluate((float)i / amountOfObjects) * curveStrength;
            var yOffset = curveY.Evaluate((float)i / amountOfObjects) * curveStrength;
            var zOffset = curveZ.Evaluate((float)i / amountOfObjects) * curveStrength;

            var pos = point1.localPosition + (direction.normalized) * (stepDistance * (i + 1));
            pos.x += xOffset;
            pos.y += yOffset;
            pos.z += zOffset;

            var obj = Instantiate(follower, transform);
            obj.transform.localPosition = pos;
            obj.transform.localRotation = Quaternion.LookRotation(point2.localPosition - pos);
            followers.Add(obj);
        }

        // A second pass turns each object except the last towards its successor; the last keeps
        // the facing towards point2 set in the first loop.
        for (int i = 0; i < amountOfObjects - 1; i++)
        {
            var now = followers[i].transform.localPosition;
            var next = followers[i + 1].transform.localPosition;
            followers[i].transform.localRotation = Quaternion.LookRotation(next - now);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player"))
            return;

        // Nothing is shown on entry; the first change comes after intervalTime, when Next hides
        // the current index and shows the following one.
        _active = true;
    }

    public void OnTriggerExit(Collider other)
    {
        if (!other.CompareTag("Player"))
            return;

        _active = false;
        followers[_currentFollower].Hide();
    }

    private void OnDrawGizmos()
    {
        if (point1 == null)
            return;

        if (point2 == null)
            return;
        
        var direction = point2.localPosition - point1.localPosition;
        var stepDistance = Vector3.Distance(point1.localPosition, point2.localPosition) / amountOfObjects;
        
        Gizmos.color = Color.green;
        for (int i = 0; i < amountOfObjects; i++)
        {
            var pos = point1.localPosition + (direction.normalized) * (stepDistance * (i + 1));
            pos.x += curveX.Evaluate((float)i / amountOfObjects) * curveStrength;
            pos.y += curveY.Evaluate((float)i / amountOfObjects) * curveStrength;
            pos.z += curveZ.Evaluate((float)i / amountOfObjects) * curveStrength;
            
            // Positions are computed in the points' local space and converted with this transform,
            // matching Generate, which parents the followers here.
            Gizmos.DrawWireSphere(transform.TransformPoint(pos), 0.5f);
        }
    }
}
