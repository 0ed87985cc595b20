// Stand-in for Unity's physics: bodies and colliders that keep what scripts set, ray casts against boxes, ignored pairs, and host-side contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1;
		public bool isKinematic;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		/// <summary>
		/// The velocity changes at once, even on a kinematic body, and Force and Acceleration scale
		/// by Time.deltaTime. Unity ignores forces on kinematic bodies and applies the rest in its
		/// next physics step, over Time.fixedDeltaTime.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
				case ForceMode.Acceleration: velocity += force * Time.deltaTime; break;
				default: velocity += force / mass * Time.deltaTime; break;
			}
		}

		/// <summary>
		/// This divides by mass, where Unity uses the body's inertia tensor.
		/// </summary>
		public void AddTorque(Vector3 torque) { angularVelocity += torque / mass * Time.deltaTime; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1, gravityScale = 1;
		public bool isKinematic;

		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }

		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.deltaTime;
		}
	}

	public class Collider : Behaviour { }

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D { }

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class DistanceJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Collider2D collider { get { return gameObject.collider2D; } }
		public Rigidbody2D rigidbody { get { return gameObject.rigidbody2D; } }
	}

	public static class Physics
	{
		internal static readonly HashSet<(Object, Object)> ignored = new HashSet<(Object, Object)>();

		internal static void Reset() { ignored.Clear(); }

		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }

		public static void IgnoreCollision(Collider a, Collider b, bool ignore) { Ignore(a, b, ignore); }

		internal static void Ignore(Object a, Object b, bool ignore)
		{
			if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
			else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
		}

		internal static bool Touching(Behaviour a, Behaviour b)
		{
			return a && b && a.enabled && b.enabled && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy && !ignored.Contains((a, b));
		}

		/// <summary>Host side: the two objects touch, and each one's behaviours get OnCollisionEnter.</summary>
		public static void Contact(GameObject a, GameObject b)
		{
			if (!Touching(a.collider, b.collider)) return;
			Deliver(a, "OnCollisionEnter", new Collision { gameObject = b });
			Deliver(b, "OnCollisionEnter", new Collision { gameObject = a });
		}

		/// <summary>Host side: the two objects overlap, and each one's behaviours get OnTriggerEnter.</summary>
		public static void Trigger(GameObject a, GameObject b)
		{
			// No collider is checked for being a trigger and no rigidbody is required, though
			// Unity needs both before it sends OnTriggerEnter.
			if (!Touching(a.collider, b.collider)) return;
			Deliver(a, "OnTriggerEnter", b.collider);
			Deliver(b, "OnTriggerEnter", a.collider);
		}

		internal static void Deliver(GameObject target, string message, object info)
		{
			foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList())
				Player.Send(behaviour, message, info);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = Cast(ray.origin, ray.direction, distance).FirstOrDefault();
			return hit.collider != null;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
		{
			return Cast(origin, direction.normalized, distance).ToArray();
		}

		/// <summary>Hits on enabled box colliders of active objects, nearest first; boxes are taken unrotated.</summary>
		private static IEnumerable<RaycastHit> Cast(Vector3 origin, Vector3 direction, float distance)
		{
			var hits = new List<RaycastHit>();
			foreach (GameObject go in Player.SceneObjects().Where(g => g.activeInHierarchy))
			{
				foreach (BoxCollider box in go.components.OfType<BoxCollider>().Where(b => b.enabled))
				{
					Vector3 center = box.transform.TransformPoint(box.center);
					Vector3 half = Vector3.Scale(box.transform.lossyScale, box.size) / 2;
					// Because near starts at zero, a box that holds the origin is hit at distance
					// 0, while Unity's ray casts miss colliders the ray starts inside.
					float near = 0, far = distance;
					if (Slab(origin.x, direction.x, center.x, Math.Abs(half.x), ref near, ref far)
						&& Slab(origin.y, direction.y, center.y, Math.Abs(half.y), ref near, ref far)
						&& Slab(origin.z, direction.z, center.z, Math.Abs(half.z), ref near, ref far))
						hits.Add(new RaycastHit { collider = box, distance = near });
				}
			}
			return hits.OrderBy(h => h.distance);
		}

		private static bool Slab(float origin, float direction, float center, float half, ref float near, ref float far)
		{
			if (Math.Abs(direction) < 1e-6f) return origin >= center - half && origin <= center + half;
			float t1 = (center - half - origin) / direction, t2 = (center + half - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	public static class Physics2D
	{
		public static void IgnoreCollision(Collider2D a, Collider2D b) { IgnoreCollision(a, b, true); }

		public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore) { Physics.Ignore(a, b, ignore); }

		/// <summary>Host side: the two objects touch, and each one's behaviours get OnCollisionEnter2D.</summary>
		public static void Contact(GameObject a, GameObject b)
		{
			if (!Physics.Touching(a.collider2D, b.collider2D)) return;
			Physics.Deliver(a, "OnCollisionEnter2D", new Collision2D { gameObject = b });
			Physics.Deliver(b, "OnCollisionEnter2D", new Collision2D { gameObject = a });
		}
	}
}
