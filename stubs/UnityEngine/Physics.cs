// Stand-in for Unity's physics (UnityEngine): not Unity, and plain: boxes only, no rotation of the
// boxes beyond their bounds. Rigidbodies fall and move one axis at a time and are pushed out of
// solid colliders; trigger and collision messages go to both colliders' objects, as Unity sends them.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>The Rigidbody on this object or the nearest ancestor that has one.</summary>
		public Rigidbody attachedRigidbody
		{
			get {
				for (var t = transform; t is not null; t = t.m_Parent) {
					var r = t.gameObject.GetComponent<Rigidbody>();
					if (r is not null) return r;
				}
				return null;
			}
		}

		internal virtual void GetBox(out Vector3 min, out Vector3 max) { min = max = transform.position; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		// World box: the rotated, scaled box's bounds.
		internal override void GetBox(out Vector3 min, out Vector3 max)
		{
			var c = transform.TransformPoint(center);
			var q = transform.rotation;
			var h = Vector3.Scale(transform.lossyScale, size) * 0.5f;
			var e = Vector3.zero;
			foreach (var axis in new[] { new Vector3(h.x, 0, 0), new Vector3(0, h.y, 0), new Vector3(0, 0, h.z) }) {
				var r = q * axis;
				e += new Vector3(Mathf.Abs(r.x), Mathf.Abs(r.y), Mathf.Abs(r.z));
			}
			min = c - e;
			max = c + e;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
	}

	public class Collision
	{
		/// <summary>The other body's object (its Rigidbody's, else its collider's).</summary>
		public GameObject gameObject { get; internal set; }
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		const float c_Skin = 1e-4f;			// overlap below this is touching, not inside
		const float c_Contact = 0.01f;		// solid boxes this close are in contact
		static HashSet<(Collider, Collider)> s_Triggers = NewPairs();
		static HashSet<(Collider, Collider)> s_Collisions = NewPairs();

		sealed class PairComparer : IEqualityComparer<(Collider, Collider)>
		{
			public bool Equals((Collider, Collider) a, (Collider, Collider) b) { return ReferenceEquals(a.Item1, b.Item1) && ReferenceEquals(a.Item2, b.Item2); }
			public int GetHashCode((Collider, Collider) p) { return RuntimeHelpers.GetHashCode(p.Item1) * 31 + RuntimeHelpers.GetHashCode(p.Item2); }
		}
		static HashSet<(Collider, Collider)> NewPairs() { return new HashSet<(Collider, Collider)>(new PairComparer()); }

		internal static void Clear()
		{
			s_Triggers.Clear();
			s_Collisions.Clear();
			gravity = new Vector3(0, -9.81f, 0);
		}

		// Objects about to be destroyed this frame take no further part in physics.
		static IEnumerable<T> Live<T>() where T : Component
		{
			return Engine.ActiveObjects().Where(g => !Engine.IsDestroying(g)).SelectMany(g => g.GetComponents<T>());
		}

		static List<Collider> LiveColliders() { return Live<Collider>().Where(c => c.enabled).ToList(); }

		static bool Overlap(Collider a, Collider b, float margin)
		{
			a.GetBox(out var a0, out var a1);
			b.GetBox(out var b0, out var b1);
			for (int i = 0; i < 3; i++) {
				if (Mathf.Min(a1[i], b1[i]) - Mathf.Max(a0[i], b0[i]) <= margin) return false;
			}
			return true;
		}

		internal static void Step()
		{
			var colliders = LiveColliders();
			var body = colliders.ToDictionary(c => c, c => c.attachedRigidbody, ReferenceEqualityComparer.Instance);
			var solids = colliders.Where(c => !c.isTrigger).ToList();
			float dt = Time.fixedDeltaTime;
			var pushed = NewPairs();		// solid pairs that a move ran into each other: pressed together, so in contact this step
			foreach (var rb in Live<Rigidbody>().Where(r => !r.isKinematic).ToList()) {
				if (rb.useGravity) rb.velocity += gravity * dt;
				var own = solids.Where(c => body[c] == rb).ToList();
				var others = solids.Where(c => body[c] != rb).ToList();
				// A body found inside a solid (moved there by a script) goes out the shortest way.
				foreach (var a in own) {
					foreach (var o in others) {
						if (!Overlap(a, o, c_Skin)) continue;
						a.GetBox(out var a0, out var a1);
						o.GetBox(out var o0, out var o1);
						int axis = 0;
						float best = float.MaxValue;
						for (int i = 0; i < 3; i++) {
							float push = o1[i] - a0[i] < a1[i] - o0[i] ? o1[i] - a0[i] : o0[i] - a1[i];
							if (Mathf.Abs(push) < Mathf.Abs(best)) { best = push; axis = i; }
						}
						Move(rb, axis, best);
					}
				}
				for (int axis = 0; axis < 3; axis++) {
					float d = rb.velocity[axis] * dt;
					if (d == 0) continue;
					Move(rb, axis, d);
					foreach (var a in own) {
						foreach (var o in others) {
							if (!Overlap(a, o, c_Skin)) continue;
							a.GetBox(out var a0, out var a1);
							o.GetBox(out var o0, out var o1);
							float push = d > 0 ? a1[axis] - o0[axis] : a0[axis] - o1[axis];
							Move(rb, axis, -push);
							pushed.Add((a, o));
							pushed.Add((o, a));
							var v = rb.velocity;
							v[axis] = 0;
							rb.velocity = v;
						}
					}
				}
			}

			var triggers = NewPairs();
			var collisions = NewPairs();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (body[a] is null && body[b] is null || ReferenceEquals(body[a], body[b])) continue;
					if (a.isTrigger || b.isTrigger) {
						if (Overlap(a, b, c_Skin)) triggers.Add((a, b));
					}
					else if (IsMoving(body[a]) || IsMoving(body[b])) {
						if (Overlap(a, b, -c_Contact) || pushed.Contains((a, b))) collisions.Add((a, b));
					}
				}
			}
			foreach (var p in s_Triggers.Where(p => !triggers.Contains(p) && !p.Item1.m_Destroyed && !p.Item2.m_Destroyed).ToList()) {
				SendPair(p, "OnTriggerExit", false);
			}
			foreach (var p in triggers) {
				if (!s_Triggers.Contains(p)) SendPair(p, "OnTriggerEnter", false);
				SendPair(p, "OnTriggerStay", false);
			}
			foreach (var p in collisions) SendPair(p, s_Collisions.Contains(p) ? "OnCollisionStay" : "OnCollisionEnter", true);
			s_Triggers = triggers;
			s_Collisions = collisions;
		}

		// Collision messages need a body that physics moves; triggers need any body.
		static bool IsMoving(Rigidbody rb) { return rb is not null && !rb.isKinematic; }

		static void Move(Rigidbody rb, int axis, float d)
		{
			var p = rb.transform.position;
			p[axis] += d;
			rb.transform.position = p;
		}

		static void SendPair((Collider, Collider) p, string message, bool collision)
		{
			Engine.Send(p.Item1.gameObject, message, collision ? ToCollision(p.Item2) : p.Item2);
			Engine.Send(p.Item2.gameObject, message, collision ? ToCollision(p.Item1) : p.Item1);
		}

		static object ToCollision(Collider other)
		{
			var rb = other.attachedRigidbody;
			return new Collision { gameObject = rb is not null ? rb.gameObject : other.gameObject };
		}

		/// <summary>The nearest solid box that the ray enters.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			var dir = direction.normalized;
			float best = float.MaxValue;
			foreach (var c in LiveColliders().Where(c => !c.isTrigger)) {
				c.GetBox(out var min, out var max);
				float enter = float.MinValue, exit = float.MaxValue;
				for (int i = 0; i < 3; i++) {
					if (dir[i] == 0) {
						if (origin[i] < min[i] || origin[i] > max[i]) exit = float.MinValue;
						continue;
					}
					float t0 = (min[i] - origin[i]) / dir[i], t1 = (max[i] - origin[i]) / dir[i];
					enter = Mathf.Max(enter, Mathf.Min(t0, t1));
					exit = Mathf.Min(exit, Mathf.Max(t0, t1));
				}
				if (enter >= 0 && enter <= exit && enter < best) {
					best = enter;
					hitInfo = new RaycastHit { distance = enter };
				}
			}
			return best < float.MaxValue;
		}
	}
}
