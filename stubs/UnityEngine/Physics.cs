// Stand-in for UnityEngine.Physics (Unity's engine is not available here): plain box physics.
// Raycasts meet the nearest enabled box; the step moves bodies under gravity, pushes them out of
// solid boxes and sends trigger enter and exit.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, each collider is treated as its axis-aligned bounds box. A body only falls
    /// under gravity and is pushed out of overlapping solid boxes along the axis of least overlap,
    /// with no mass, friction, bounce or rotation. Only the body being stepped moves, never the box
    /// it hits. Only trigger enter and exit are sent, with no trigger stay and no collision
    /// messages.
    /// </summary>
    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> Contacts = new HashSet<(Collider, Collider)>();

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return Raycast(origin, direction, out _, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            direction = direction.normalized;
            var nearest = maxDistance;
            foreach (var collider in Engine.Active<Collider>())
            {
                if (!collider.enabled || (layerMask & (1 << collider.gameObject.layer)) == 0)
                    continue;
                var bounds = collider.bounds;
                if (Inside(bounds, origin) || !Enter(bounds, origin, direction, out var distance) || distance > nearest)
                    continue;
                nearest = distance;
                hitInfo = new RaycastHit { collider = collider, distance = distance, point = origin + direction * distance };
            }
            return hitInfo.collider != null;
        }

        internal static void Step(float deltaTime)
        {
            var colliders = Engine.Active<Collider>().Where(c => c.enabled).ToList();
            var bodies = Engine.Active<Rigidbody>().ToList();
            foreach (var body in bodies)
            {
                if (body._movePosition.HasValue)
                    body.position = body._movePosition.Value;
                body._movePosition = null;
                if (body.isKinematic)
                    continue;
                if (body.useGravity)
                    body.linearVelocity += gravity * deltaTime;
                body.position += body.linearVelocity * deltaTime;
                foreach (var own in body.GetComponents<Collider>().Where(c => c.enabled && !c.isTrigger))
                    foreach (var solid in colliders.Where(c => !c.isTrigger && c.gameObject != body.gameObject))
                        PushOut(body, own.bounds, solid.bounds);
            }
            var touching = new HashSet<(Collider, Collider)>();
            foreach (var body in bodies)
                foreach (var own in body.GetComponents<Collider>().Where(c => c.enabled))
                    foreach (var trigger in colliders.Where(c => c.isTrigger && c.gameObject != body.gameObject))
                        if (Overlap(own.bounds, trigger.bounds, out _))
                            touching.Add((own, trigger));
            foreach (var pair in touching.Where(p => !Contacts.Contains(p)).ToList())
                Notify(pair, "OnTriggerEnter");
            foreach (var pair in Contacts.Where(p => !touching.Contains(p)).ToList())
                Notify(pair, "OnTriggerExit");
            Contacts.Clear();
            Contacts.UnionWith(touching);
        }

        private static void Notify((Collider body, Collider trigger) pair, string message)
        {
            // As in the engine, a contact with a destroyed collider ends without a message.
            if (!pair.trigger || !pair.body)
                return;
            Engine.SendToObject(pair.trigger.gameObject, message, pair.body);
            Engine.SendToObject(pair.body.gameObject, message, pair.trigger);
        }

        private static void PushOut(Rigidbody body, Bounds own, Bounds solid)
        {
            if (!Overlap(own, solid, out var push))
                return;
            var axis = 0;
            for (var i = 1; i < 3; i++)
                if (Math.Abs(push[i]) < Math.Abs(push[axis]))
                    axis = i;
            var move = Vector3.zero;
            move[axis] = push[axis];
            body.position += move;
            var velocity = body.linearVelocity;
            if (velocity[axis] * push[axis] < 0)
                velocity[axis] = 0;
            body.linearVelocity = velocity;
        }

        private static bool Overlap(Bounds a, Bounds b, out Vector3 push)
        {
            push = Vector3.zero;
            for (var i = 0; i < 3; i++)
            {
                var up = b.max[i] - a.min[i];
                var down = a.max[i] - b.min[i];
                if (up <= 0 || down <= 0)
                    return false;
                push[i] = up < down ? up : -down;
            }
            return true;
        }

        private static bool Inside(Bounds bounds, Vector3 point)
        {
            for (var i = 0; i < 3; i++)
                if (point[i] <= bounds.min[i] || point[i] >= bounds.max[i])
                    return false;
            return true;
        }

        private static bool Enter(Bounds bounds, Vector3 origin, Vector3 direction, out float distance)
        {
            var near = 0f;
            var far = float.MaxValue;
            distance = 0f;
            for (var i = 0; i < 3; i++)
            {
                if (Math.Abs(direction[i]) < 1e-8f)
                {
                    if (origin[i] < bounds.min[i] || origin[i] > bounds.max[i])
                        return false;
                    continue;
                }
                var t1 = (bounds.min[i] - origin[i]) / direction[i];
                var t2 = (bounds.max[i] - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }
}
