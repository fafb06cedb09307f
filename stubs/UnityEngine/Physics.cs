/*
 * Part of a plain stand-in for the Unity engine (stubs/UnityEngine), written for this project; not
 * Unity's code. The least physics that lets the runner run: each fixed step a rigidbody moves by
 * its velocity (gravity added where useGravity and not isKinematic); box colliders are axis-aligned
 * (rotation ignored); a pair of colliders sends OnTriggerEnter once, when they start to overlap, if
 * one is a trigger and one belongs to a rigidbody; raycasts hit non-trigger boxes on the layers
 * asked, and a ray that starts inside a box does not hit it. The only collision response: a body
 * coming down onto a box without a rigidbody rests on its top. No slopes.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public float distance { get; set; }
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		public static int NameToLayer(string layerName)
		{
			return layerName == "Default" ? 0 : -1;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void reset()
		{
			gravity = new Vector3(0, -9.81f, 0);
			touching.Clear();
		}

		static List<Collider> colliders()
		{
			return Host.all<Collider>().Where(c => !c.destroyed).ToList();
		}

		internal static void step(float dt)
		{
			List<Collider> all = colliders();
			List<Collider> floors = all.Where(c => !c.isTrigger && c.attachedRigidbody == null).ToList();
			foreach (Rigidbody body in Host.all<Rigidbody>())
			{
				if (body.isKinematic) continue;
				if (body.useGravity) body.velocity += gravity * dt;
				body.transform.position += body.velocity * dt;
				rest(body, body.velocity.y * dt, floors);
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in all)
			{
				Rigidbody ra = a.attachedRigidbody;
				if (ra == null) continue;
				foreach (Collider b in all)
				{
					if (a == b || !(a.isTrigger || b.isTrigger)) continue;
					Rigidbody rb = b.attachedRigidbody;
					if (rb == ra) continue;
					(Collider, Collider) pair = rb != null && b.GetHashCode() < a.GetHashCode() ? (b, a) : (a, b);
					if (now.Contains(pair) || !a.bounds.Intersects(b.bounds)) continue;
					now.Add(pair);
				}
			}
			foreach ((Collider, Collider) pair in now)
			{
				if (touching.Contains(pair)) continue;
				enter(pair.Item1, pair.Item2);
				enter(pair.Item2, pair.Item1);
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		/// <summary>The least collision response: a body that comes down onto a box without a rigidbody rests on its top.</summary>
		static void rest(Rigidbody body, float dy, List<Collider> floors)
		{
			foreach (Collider c in body.GetComponentsInChildren<Collider>())
			{
				if (c.isTrigger || c.attachedRigidbody != body) continue;
				foreach (Collider floor in floors)
				{
					Bounds a = c.bounds, b = floor.bounds;
					float top = b.max.y;
					if (a.min.y >= top || a.min.y - dy < top - 1e-4f) continue;
					if (a.max.x <= b.min.x || a.min.x >= b.max.x || a.max.z <= b.min.z || a.min.z >= b.max.z) continue;
					body.transform.position += new Vector3(0, top - a.min.y, 0);
					if (body.velocity.y < 0) body.velocity.y = 0;
				}
			}
		}

		static void enter(Collider self, Collider other)
		{
			if (self.destroyed || other.destroyed || !self.gameObject.activeInHierarchy) return;
			send(self.gameObject, other);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) send(body.gameObject, other);
		}

		static void send(GameObject target, Collider other)
		{
			foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
				if (b.enabled) Host.call(b, "OnTriggerEnter", other);
		}

		internal static bool raycastBox(Collider c, Ray ray, float distance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Bounds box = c.bounds;
			if (box.Contains(ray.origin)) return false;
			float near = 0, far = distance;
			Vector3 min = box.min, max = box.max;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (Mathf.Abs(d) < 1e-8f)
				{
					if (o < min[i] || o > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				near = Mathf.Max(near, t1);
				far = Mathf.Min(far, t2);
				if (near > far) return false;
			}
			hit = new RaycastHit { collider = c, distance = near };
			return true;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in colliders())
			{
				RaycastHit h;
				if (c.isTrigger || ((1 << c.gameObject.layer) & layerMask) == 0 || !raycastBox(c, ray, distance, out h)) continue;
				if (!found || h.distance < hitInfo.distance) hitInfo = h;
				found = true;
			}
			return found;
		}

		public static bool Raycast(Ray ray, float distance, int layerMask)
		{
			RaycastHit h;
			return Raycast(ray, out h, distance, layerMask);
		}
	}
}
