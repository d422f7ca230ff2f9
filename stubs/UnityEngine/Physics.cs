// Stand-in for Unity's 2D physics, plain: gravity on dynamic bodies, axis-aligned colliders scaled by their
// transform, a moving body pushed out of solid colliders with its bounciness, trigger and collision messages,
// Raycast and OverlapCircleNonAlloc.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public float gravityScale = 1f;
		public float rotation { get { return transform.eulerAngles.z; } set { transform.rotation = Quaternion.Euler(0, 0, value); } }
		public void MoveRotation(float angle) { rotation = angle; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		/// <summary>How much of the speed into the contact a body keeps, bounced back.</summary>
		public float bounciness;
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
		internal virtual Vector2 HalfSize { get { return Vector2.zero; } }

		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector2 h = HalfSize;
				// The transform's rotation is not used, so a turned box keeps an axis-aligned
				// footprint here, while in Unity the collider turns with its object.
				return new Bounds(transform.position + new Vector3(offset.x * s.x, offset.y * s.y),
					new Vector3(h.x * Math.Abs(s.x) * 2, h.y * Math.Abs(s.y) * 2));
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Vector2 HalfSize { get { return size * 0.5f; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		/// <summary>
		/// A circle collides as its square bounding box in this stub, so two circles can overlap
		/// near their corners where Unity, which tests true circles, keeps them apart.
		/// </summary>
		internal override Vector2 HalfSize { get { return new Vector2(radius, radius); } }
	}

	public struct ContactPoint2D { public Vector2 point, normal; }

	public class Collision2D
	{
		public Collider2D collider;
		public ContactPoint2D[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public float distance;
		public static implicit operator bool(RaycastHit2D h) { return h.collider != null; }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

		internal static void Reset() { touching.Clear(); }

		static Collider2D[] Colliders() { return World.LiveComponents<Collider2D>().Where(c => c.enabled).ToArray(); }

		static bool Overlap(Bounds a, Bounds b)
		{
			return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody2D rb in World.LiveComponents<Rigidbody2D>())
			{
				if (!rb.isKinematic) rb.velocity += gravity * rb.gravityScale * dt;
				rb.transform.position += (Vector3)(rb.velocity * dt);
				if (rb.angularVelocity != 0) rb.rotation += rb.angularVelocity * dt;
			}
			Collider2D[] all = Colliders();
			HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
			List<Action> messages = new List<Action>();
			for (int i = 0; i < all.Length; i++)
			{
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider2D a = all[i], b = all[j];
					Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || (ra != null && ra == rb) || !Overlap(a.bounds, b.bounds)) continue;
					Tuple<Collider2D, Collider2D> pair = Tuple.Create(a, b);
					bool isNew = !touching.Contains(pair);
					if (a.isTrigger || b.isTrigger)
					{
						now.Add(pair);
						// Only Enter and Stay are sent for triggers, and only Enter for
						// collisions; Unity also sends OnTriggerExit2D, OnCollisionStay2D and
						// OnCollisionExit2D.
						string m = isNew ? "OnTriggerEnter2D" : "OnTriggerStay2D";
						messages.Add(() => { Tell(a, m, b); Tell(b, m, a); });
						continue;
					}
					bool aMoves = ra != null && !ra.isKinematic, bMoves = rb != null && !rb.isKinematic;
					if (!aMoves && !bMoves) continue;
					// When both bodies move, only the first is pushed out and only its velocity
					// changes, whereas Unity separates both by their masses.
					ContactPoint2D contact = Resolve(aMoves ? a : b, aMoves ? b : a);
					now.Add(pair);
					if (!isNew) continue;
					if (!aMoves) contact.normal = -contact.normal;
					ContactPoint2D other = new ContactPoint2D { point = contact.point, normal = -contact.normal };
					messages.Add(() =>
					{
						Tell(a, "OnCollisionEnter2D", new Collision2D { collider = b, contacts = new[] { contact } });
						Tell(b, "OnCollisionEnter2D", new Collision2D { collider = a, contacts = new[] { other } });
					});
				}
			}
			touching = now;
			foreach (Action m in messages) m();
		}

		static void Tell(Collider2D c, string message, object arg)
		{
			if (!c.destroyed && World.IsLive(c.gameObject))
				foreach (MonoBehaviour b in c.gameObject.components.OfType<MonoBehaviour>().ToArray())
					if (b.enabled && !b.destroyed) World.Send(b, message, arg);
		}

		/// <summary>Pushes the moving collider out along the shallower axis; the normal points at the mover.</summary>
		static ContactPoint2D Resolve(Collider2D mover, Collider2D solid)
		{
			Bounds m = mover.bounds, s = solid.bounds;
			float dx = Math.Min(m.max.x - s.min.x, s.max.x - m.min.x);
			float dy = Math.Min(m.max.y - s.min.y, s.max.y - m.min.y);
			Vector2 normal = dx < dy ? new Vector2(Mathf.Sign(m.center.x - s.center.x), 0) : new Vector2(0, Mathf.Sign(m.center.y - s.center.y));
			Rigidbody2D rb = mover.attachedRigidbody;
			rb.transform.position += (Vector3)(normal * Math.Min(dx, dy));
			float into = rb.velocity.x * normal.x + rb.velocity.y * normal.y;
			if (into < 0) rb.velocity -= normal * (into * (1 + Math.Max(mover.bounciness, solid.bounciness)));
			Vector2 point = new Vector2(Mathf.Clamp(m.center.x, s.min.x, s.max.x), Mathf.Clamp(m.center.y, s.min.y, s.max.y));
			return new ContactPoint2D { point = point, normal = normal };
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
		{
			RaycastHit2D best = new RaycastHit2D();
			Vector2 d = direction.normalized;
			foreach (Collider2D c in Colliders())
			{
				// Triggers are always skipped and the default mask of -1 takes every layer; Unity
				// hits triggers by default, and its default mask leaves out the Ignore Raycast
				// layer.
				if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				float near = 0, far = distance;
				if (!Slab(origin.x, d.x, b.min.x, b.max.x, ref near, ref far) || !Slab(origin.y, d.y, b.min.y, b.max.y, ref near, ref far)) continue;
				if (best.collider == null || near < best.distance)
					best = new RaycastHit2D { collider = c, distance = near };
			}
			return best;
		}

		static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(d) < 1e-6f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}

		public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask = -1)
		{
			int n = 0;
			foreach (Collider2D c in Colliders())
			{
				if (n >= results.Length) break;
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				Vector2 nearest = new Vector2(Mathf.Clamp(point.x, b.min.x, b.max.x), Mathf.Clamp(point.y, b.min.y, b.max.y));
				if ((nearest - point).magnitude <= radius) results[n++] = c;
			}
			return n;
		}
	}
}
