// Plain stand-in for the Unity engine (not Unity): a little physics with box colliders centred on their
// objects, gravity, push-out from solids, friction, trigger and collision messages, and Raycast.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public void WakeUp() { }
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);
		internal Vector3 Min => transform.position - Half;
		internal Vector3 Max => transform.position + Half;
		Vector3 Half => new Vector3(Math.Abs(size.x * transform.localScale.x), Math.Abs(size.y * transform.localScale.y), Math.Abs(size.z * transform.localScale.z)) * 0.5f;
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Live() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider>()).Where(c => c.enabled).ToList();

		static Vector3 Overlap(Collider a, Collider b) => new Vector3(
			Math.Min(a.Max.x, b.Max.x) - Math.Max(a.Min.x, b.Min.x),
			Math.Min(a.Max.y, b.Max.y) - Math.Max(a.Min.y, b.Min.y),
			Math.Min(a.Max.z, b.Max.z) - Math.Max(a.Min.z, b.Min.z));

		/// <summary>The nearest collider the ray enters; one that holds the origin does not count.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			foreach (Collider c in Live())
			{
				float[] min = { c.Min.x, c.Min.y, c.Min.z }, max = { c.Max.x, c.Max.y, c.Max.z };
				float near = float.MinValue, far = float.MaxValue;
				for (int i = 0; i < 3; i++)
				{
					if (d[i] == 0)
					{
						if (o[i] < min[i] || o[i] > max[i]) far = -1;
						continue;
					}
					float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > 0 && near <= far && near < hitInfo.distance) hitInfo.distance = near;
			}
			return hitInfo.distance < float.MaxValue;
		}

		internal static void Step()
		{
			float dt = Time.deltaTime;
			List<Collider> colliders = Live();
			foreach (Rigidbody body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.rigidbody).Where(b => b != null && !b.isKinematic).ToList())
			{
				body.velocity += gravity * dt;
				body.transform.position += body.velocity * dt;
				Collider own = body.GetComponent<Collider>();
				if (own == null || !own.enabled || own.isTrigger) continue;
				bool grounded = false;
				foreach (Collider solid in colliders)
				{
					Rigidbody other = solid.rigidbody;
					if (solid.isTrigger || solid.gameObject == body.gameObject || (other != null && !other.isKinematic)) continue;
					Vector3 d = Overlap(own, solid), p = body.transform.position, v = body.velocity, s = solid.transform.position;
					if (d.x <= 0 || d.y <= 0 || d.z <= 0) continue;
					// Out along the axis of least overlap, losing the velocity on that axis.
					if (d.x <= d.y && d.x <= d.z) { p.x += p.x < s.x ? -d.x : d.x; v.x = 0; }
					else if (d.y <= d.z) { p.y += p.y < s.y ? -d.y : d.y; v.y = 0; grounded |= p.y > s.y; }
					else { p.z += p.z < s.z ? -d.z : d.z; v.z = 0; }
					body.transform.position = p;
					body.velocity = v;
				}
				if (grounded)
				{
					float friction = 0.6f * Math.Abs(gravity.y) * dt;
					body.velocity.x = body.velocity.x > 0 ? Math.Max(0, body.velocity.x - friction) : Math.Min(0, body.velocity.x + friction);
				}
			}

			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Vector3 d = Overlap(colliders[i], colliders[j]);
					if (colliders[i].gameObject != colliders[j].gameObject && d.x >= -1e-3f && d.y >= -1e-3f && d.z >= -1e-3f) now.Add((colliders[i], colliders[j]));
				}
			foreach (var (a, b) in now)
			{
				bool was = touching.Contains((a, b));
				if (a.isTrigger || b.isTrigger) Tell(a, b, was ? "OnTriggerStay" : "OnTriggerEnter");
				else if (!was) Tell(a, b, "OnCollisionEnter");
			}
			foreach (var (a, b) in touching)
				if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger) && a.enabled && b.enabled && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy && a != null && b != null)
					Tell(a, b, "OnTriggerExit");
			touching = now;
		}

		static void Tell(Collider a, Collider b, string message)
		{
			bool collision = message == "OnCollisionEnter";
			foreach (MonoBehaviour m in a.gameObject.GetComponents<MonoBehaviour>()) Engine.Send(m, message, collision ? new Collision { collider = b } : b);
			foreach (MonoBehaviour m in b.gameObject.GetComponents<MonoBehaviour>()) Engine.Send(m, message, collision ? new Collision { collider = a } : a);
		}
	}
}
