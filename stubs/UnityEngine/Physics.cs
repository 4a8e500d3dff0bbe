// Stand-in for the Unity engine (not available here): physics on spheres. Bodies move by their
// velocity; overlapping pairs get trigger or collision messages; rays and overlap queries test the
// colliders that are really there.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
        internal virtual float WorldRadius { get { return 0; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        /// <summary>
        /// Adds the torque times the fixed step straight to angularVelocity, whereas Unity's
        /// default ForceMode.Force also divides by the inertia tensor.
        /// </summary>
        public void AddTorque(Vector3 torque) { angularVelocity += torque * Time.fixedDeltaTime; }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider.transform; } }
    }

    public static class LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        /// <summary>
        /// Only the built-in layer names are known here, so a layer named in the project's settings
        /// gives -1, where Unity returns its index.
        /// </summary>
        public static int NameToLayer(string name) { return System.Array.IndexOf(builtIn, name); }
    }

    public static class Physics
    {
        internal static readonly Dictionary<long, Collider[]> contacts = new Dictionary<long, Collider[]>();

        static List<Collider> Colliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components) if (c is Collider && (c as Collider).enabled) list.Add(c as Collider);
            }
            return list;
        }

        /// <summary>One physics step: move bodies, then send messages for pairs that began or ended touching.</summary>
        internal static void Simulate()
        {
            // Bodies move by velocity and spin over the frame's deltaTime only, with no gravity,
            // drag or collision response, unlike Unity's fixed-step solver.
            float dt = Time.deltaTime;
            foreach (GameObject go in Engine.objects.ToArray())
            {
                Rigidbody rb = go.activeInHierarchy ? go.GetComponent<Rigidbody>() : null;
                if (rb == null || rb.isKinematic) continue;
                go.transform.position += rb.velocity * dt;
                if (rb.angularVelocity != Vector3.zero)
                    go.transform.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg, rb.angularVelocity) * go.transform.rotation;
            }
            List<Collider> all = Colliders();
            int n = all.Count;
            Vector3[] centres = new Vector3[n];
            float[] radii = new float[n];
            for (int i = 0; i < n; i++)
            {
                centres[i] = all[i].transform.position;
                radii[i] = all[i].WorldRadius;
            }
            Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    if (all[i].gameObject == all[j].gameObject) continue;
                    float r = radii[i] + radii[j];
                    if ((centres[i] - centres[j]).sqrMagnitude < r * r)
                    {
                        Collider a = all[i].id < all[j].id ? all[i] : all[j], b = a == all[i] ? all[j] : all[i];
                        now[(long)a.id << 32 | (uint)b.id] = new[] { a, b };
                    }
                }
            }
            foreach (KeyValuePair<long, Collider[]> pair in now) if (!contacts.ContainsKey(pair.Key)) Contact(pair.Value, "Enter");
            foreach (KeyValuePair<long, Collider[]> pair in contacts) if (!now.ContainsKey(pair.Key) && pair.Value[0] && pair.Value[1]) Contact(pair.Value, "Exit");
            contacts.Clear();
            foreach (KeyValuePair<long, Collider[]> pair in now) contacts[pair.Key] = pair.Value;
        }

        static void Contact(Collider[] pair, string phase)
        {
            // Messages go to any overlapping pair with no Rigidbody needed and no Stay phase,
            // whereas Unity needs a Rigidbody on one side and also sends Stay messages.
            bool trigger = pair[0].isTrigger || pair[1].isTrigger;
            for (int k = 0; k < 2; k++)
            {
                Collider self = pair[k], other = pair[1 - k];
                if (!self.gameObject.activeInHierarchy) continue;
                object arg = trigger ? (object)other : new Collision { collider = other };
                self.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + phase, arg);
            }
        }

        /// <summary>Every collider on the ray within maxDistance; one that holds the origin is not hit, as in Unity.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 d = direction.normalized;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 oc = origin - c.transform.position;
                float r = c.WorldRadius, b = Vector3.Dot(oc, d), q = oc.sqrMagnitude - r * r;
                if (q <= 0 || b * b - q < 0) continue;
                float t = -b - Mathf.Sqrt(b * b - q);
                if (t >= 0 && t <= maxDistance) hits.Add(new RaycastHit { collider = c, point = origin + d * t, distance = t });
            }
            return hits.ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (RaycastHit h in RaycastAll(ray.origin, ray.direction, maxDistance, layerMask))
            {
                if (!found || h.distance < hitInfo.distance) hitInfo = h;
                found = true;
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().FindAll(c => Vector3.Distance(position, c.transform.position) < radius + c.WorldRadius).ToArray();
        }
    }
}
