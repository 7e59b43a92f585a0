// Stand-in for the Unity engine's physics queries (UnityEngine): rays against the enabled, solid box
// colliders of active objects on the layers of a mask. Contacts are found in EngineHost's physics step.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 normal;
        public Vector3 point;

        /// <summary>
        /// The transform of the hit collider itself in this stub. Unity returns the attached
        /// Rigidbody's transform when the collider has one.
        /// </summary>
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>
        /// The nearest hit; a ray that starts inside a box doesn't hit it.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (RaycastHit hit in RaycastAll(origin, direction, maxDistance, layerMask))
            {
                if (!found || hit.distance < hitInfo.distance)
                {
                    hitInfo = hit;
                    found = true;
                }
            }
            return found;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            direction = direction.normalized;
            foreach (GameObject go in EngineHost.objects)
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                {
                    continue;
                }
                foreach (Collider collider in go.GetComponents<Collider>())
                {
                    RaycastHit hit;
                    // Trigger colliders are skipped here. With its default setting
                    // (Physics.queriesHitTriggers), Unity's raycasts do hit them.
                    if (collider.enabled && !collider.isTrigger && Intersect(collider, origin, direction, maxDistance, out hit))
                    {
                        hits.Add(hit);
                    }
                }
            }
            return hits.ToArray();
        }

        static bool Intersect(Collider collider, Vector3 origin, Vector3 direction, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            // Every collider is tested as its axis-aligned bounds box. Unity tests the collider's
            // real shape, so spheres, capsules and rotated boxes hit differently here.
            Bounds box = collider.bounds;
            float[] o = { origin.x, origin.y, origin.z };
            float[] d = { direction.x, direction.y, direction.z };
            float[] min = { box.min.x, box.min.y, box.min.z };
            float[] max = { box.max.x, box.max.y, box.max.z };
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            int enterAxis = -1;
            for (int axis = 0; axis < 3; axis++)
            {
                if (d[axis] == 0f)
                {
                    if (o[axis] < min[axis] || o[axis] > max[axis])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (min[axis] - o[axis]) / d[axis];
                float t2 = (max[axis] - o[axis]) / d[axis];
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                }
                if (t1 > enter)
                {
                    enter = t1;
                    enterAxis = axis;
                }
                exit = Mathf.Min(exit, t2);
            }
            if (enterAxis < 0 || enter < 0f || enter > exit || enter > maxDistance)
            {
                return false;
            }
            float[] normal = new float[3];
            normal[enterAxis] = d[enterAxis] > 0f ? -1f : 1f;
            hit.collider = collider;
            hit.distance = enter;
            hit.normal = new Vector3(normal[0], normal[1], normal[2]);
            hit.point = origin + direction * enter;
            return true;
        }
    }
}
