// Stand-in for Unity's physics (colliders as axis-aligned boxes, Rigidbody, Raycast, OverlapSphere, trigger and collision messages), NavMeshAgent and Animator.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public abstract class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger;

		internal abstract void Local(out Vector3 center, out Vector3 size);

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		/// <summary>
		/// The box uses only the object's own localScale and no rotation, unlike Unity, where a
		/// collider turns with its object and also takes its parents' scale.
		/// </summary>
		internal Physics.Box BoxAt(Vector3 position)
		{
			Local(out Vector3 c, out Vector3 s);
			Vector3 k = transform.localScale;
			Vector3 mid = new Vector3(position.x + c.x * k.x, position.y + c.y * k.y, position.z + c.z * k.z);
			Vector3 half = new Vector3(Math.Abs(s.x * k.x), Math.Abs(s.y * k.y), Math.Abs(s.z * k.z)) * 0.5f;
			return new Physics.Box(mid - half, mid + half);
		}
		internal Physics.Box box { get { return BoxAt(transform.position); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override void Local(out Vector3 c, out Vector3 s) { c = center; s = size; }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		/// <summary>
		/// A sphere collides here as a cube with sides of 2 × radius, unlike Unity's round shape.
		/// </summary>
		internal override void Local(out Vector3 c, out Vector3 s) { c = center; s = Vector3.one * (2f * radius); }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		internal override void Local(out Vector3 c, out Vector3 s)
		{
			c = center;
			// The capsule always stands along Y here, as a box; Unity's capsule can lie along any
			// axis and has rounded ends.
			s = new Vector3(2f * radius, Math.Max(height, 2f * radius), 2f * radius);
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;
		public float drag;
		public Vector3 velocity { get; set; }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				// Velocity changes at once in this stub, whereas Unity gathers added forces and
				// applies them in its next physics step.
				case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / mass); break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public Transform transform
		{
			get
			{
				Rigidbody rb = rigidbody;
				return rb != null ? rb.transform : collider != null ? collider.transform : null;
			}
		}
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
	}

	public class Collision
	{
		public Collider collider { get; }
		public Rigidbody rigidbody { get; }
		public Transform transform { get; }
		public GameObject gameObject { get { return transform.gameObject; } }
		public Vector3 relativeVelocity { get; }
		public ContactPoint[] contacts { get; }

		internal Collision(Collider self, Collider other, Vector3 point, Vector3 normal)
		{
			collider = other;
			rigidbody = other.attachedRigidbody;
			transform = rigidbody != null ? rigidbody.transform : other.transform;
			Rigidbody mine = self.attachedRigidbody;
			relativeVelocity = (mine != null ? mine.velocity : Vector3.zero) - (rigidbody != null ? rigidbody.velocity : Vector3.zero);
			contacts = new[] { new ContactPoint { point = point, normal = normal } };
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;
		const float Friction = 0.6f; // the default material's dynamic friction

		// Touching pairs of colliders from the last step; the value tells whether the pair is a trigger pair.
		static readonly Dictionary<Pair, bool> touching = new Dictionary<Pair, bool>();

		internal struct Box
		{
			public Vector3 min, max;
			public Box(Vector3 min, Vector3 max) { this.min = min; this.max = max; }

			const float Eps = 1e-4f;
			public bool Touches(Box o) { return Gap(o) <= Eps; }
			public bool Overlaps(Box o) { return Gap(o) < -Eps; }
			// Largest separation over the axes: positive apart, zero touching, negative overlapping.
			float Gap(Box o)
			{
				float g = float.NegativeInfinity;
				for (int i = 0; i < 3; i++) g = Math.Max(g, Math.Max(o.min[i] - max[i], min[i] - o.max[i]));
				return g;
			}
			// The fraction of the move m at which this box, moving, first touches o.
			public float Sweep(Vector3 m, Box o)
			{
				float t = 0f;
				for (int i = 0; i < 3; i++)
					if (Math.Abs(m[i]) > 1e-9f) t = Math.Max(t, ((m[i] > 0f ? o.min[i] - max[i] : o.max[i] - min[i])) / m[i]);
				return Math.Min(t, 1f);
			}
			public bool Inside(Vector3 p)
			{
				return p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;
			}
			public Vector3 Closest(Vector3 p)
			{
				return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
			}
			public Vector3 MidOfOverlap(Box o)
			{
				Vector3 lo = new Vector3(Math.Max(min.x, o.min.x), Math.Max(min.y, o.min.y), Math.Max(min.z, o.min.z));
				Vector3 hi = new Vector3(Math.Min(max.x, o.max.x), Math.Min(max.y, o.max.y), Math.Min(max.z, o.max.z));
				return (lo + hi) * 0.5f;
			}

			// Slab test; a ray starting inside the box misses it, as in Unity.
			public bool Ray(Vector3 o, Vector3 d, out float t, out Vector3 normal)
			{
				t = 0f;
				normal = Vector3.zero;
				if (Inside(o)) return false;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = 0;
				for (int i = 0; i < 3; i++)
				{
					float oi = o[i], di = d[i];
					if (Math.Abs(di) < 1e-9f)
					{
						if (oi < min[i] || oi > max[i]) return false;
						continue;
					}
					float a = (min[i] - oi) / di, b = (max[i] - oi) / di;
					if (a > b) { float s = a; a = b; b = s; }
					if (a > near) { near = a; axis = i; }
					if (b < far) far = b;
				}
				if (near > far || near < 0f) return false;
				t = near;
				normal[axis] = d[axis] > 0f ? -1f : 1f;
				return true;
			}
		}

		readonly struct Pair : IEquatable<Pair>
		{
			public readonly Collider a, b;
			public Pair(Collider a, Collider b) { this.a = a; this.b = b; }
			public bool Equals(Pair o)
			{
				return ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b) || ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a);
			}
			public override bool Equals(object o) { return o is Pair p && Equals(p); }
			public override int GetHashCode()
			{
				return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(a) ^ System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(b);
			}
		}

		class Item
		{
			public Collider c;
			public Box box;
			public Rigidbody rb;
		}

		static List<Collider> Colliders()
		{
			return Host.Live.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList();
		}

		static bool InMask(Collider c, int layerMask) { return (layerMask & (1 << c.gameObject.layer)) != 0; }

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(origin, direction, out RaycastHit hit, maxDistance, layerMask);
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default(RaycastHit);
			float len = direction.magnitude;
			if (len < 1e-9f) return false;
			Vector3 d = direction / len;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				if (!InMask(c, layerMask) || !c.box.Ray(origin, d, out float t, out Vector3 n)) continue;
				if (t > maxDistance || found && t >= hitInfo.distance) continue;
				hitInfo = new RaycastHit { point = origin + d * t, normal = n, distance = t, collider = c };
				found = true;
			}
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			return Colliders().Where(c => InMask(c, layerMask) && (c.box.Closest(position) - position).sqrMagnitude <= radius * radius).ToArray();
		}

		internal static void Reset() { touching.Clear(); }

		internal static void Step(float dt)
		{
			List<Collider> all = Colliders();
			foreach (Rigidbody rb in Host.Live.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToList())
				if (!rb.isKinematic) Move(rb, dt, all);

			List<Item> items = all.Select(c => new Item { c = c, box = c.box, rb = c.attachedRigidbody }).OrderBy(i => i.box.min.x).ToList();
			Dictionary<Pair, bool> now = new Dictionary<Pair, bool>();
			List<Action> events = new List<Action>();
			for (int i = 0; i < items.Count; i++)
				for (int j = i + 1; j < items.Count; j++)
				{
					Item p = items[i], q = items[j];
					if (q.box.min.x > p.box.max.x + 1e-3f) break;
					if (ReferenceEquals(p.c.gameObject, q.c.gameObject) || p.rb != null && ReferenceEquals(p.rb, q.rb) || !p.box.Touches(q.box)) continue;
					bool trigger = p.c.isTrigger || q.c.isTrigger;
					// Trigger pairs pass here even when neither side has a Rigidbody, unlike
					// Unity, which sends no trigger messages between two colliders that both lack
					// one.
					if (!trigger && p.rb == null && q.rb == null) continue;
					Pair key = new Pair(p.c, q.c);
					now[key] = trigger;
					bool was = touching.TryGetValue(key, out bool wasTrigger) && wasTrigger == trigger;
					if (trigger)
					{
						string msg = was ? "OnTriggerStay" : "OnTriggerEnter";
						events.Add(() => { Send(p.c, msg, q.c); Send(q.c, msg, p.c); });
					}
					else if (!was)
					{
						Vector3 point = p.box.MidOfOverlap(q.box);
						Vector3 normal = (p.box.min + p.box.max - q.box.min - q.box.max).normalized;
						events.Add(() =>
						{
							Send(p.c, "OnCollisionEnter", new Collision(p.c, q.c, point, -normal));
							Send(q.c, "OnCollisionEnter", new Collision(q.c, p.c, point, normal));
						});
					}
				}
			foreach (KeyValuePair<Pair, bool> old in touching)
				if (old.Value && !(now.TryGetValue(old.Key, out bool trig) && trig))
				{
					Pair k = old.Key;
					events.Add(() => { Send(k.a, "OnTriggerExit", k.b); Send(k.b, "OnTriggerExit", k.a); });
				}
			touching.Clear();
			foreach (KeyValuePair<Pair, bool> kv in now) touching[kv.Key] = kv.Value;
			foreach (Action e in events) e();
		}

		// Moves a body by its velocity, one axis at a time: along an axis it stops where its own solid collider comes to
		// touch another solid one, and it slides on along the others, slowed by friction while it rests on something.
		static void Move(Rigidbody rb, float dt, List<Collider> all)
		{
			if (rb.useGravity) rb.velocity += gravity * dt;
			if (rb.drag > 0f) rb.velocity *= Math.Max(0f, 1f - rb.drag * dt);
			Vector3 v = rb.velocity;
			bool resting = false;
			for (int i = 0; i < 3; i++)
			{
				Vector3 from = rb.transform.position, move = Vector3.zero;
				move[i] = v[i] * dt;
				float t = 1f;
				foreach (Collider own in rb.GetComponents<Collider>())
				{
					if (!own.enabled || own.isTrigger) continue;
					Box before = own.BoxAt(from), after = own.BoxAt(from + move);
					foreach (Collider c in all)
					{
						if (c.isTrigger || ReferenceEquals(c.gameObject, rb.gameObject) || ReferenceEquals(c.attachedRigidbody, rb)) continue;
						Box other = c.box;
						if (after.Overlaps(other) && !before.Overlaps(other)) t = Math.Min(t, before.Sweep(move, other));
					}
				}
				if (t < 1f)
				{
					resting |= i == 1 && v.y < 0f;
					v[i] = 0f;
				}
				rb.transform.position = from + move * t;
			}
			Vector3 flat = new Vector3(v.x, 0f, v.z);
			if (resting && flat.magnitude > 0f) v -= flat * (Math.Min(Friction * -gravity.y * dt, flat.magnitude) / flat.magnitude);
			rb.velocity = v;
		}

		// As in Unity, the message goes to the collider's object and to its Rigidbody's object.
		static void Send(Collider self, string message, object arg)
		{
			if (self == null) return;
			GameObject go = self.gameObject;
			if (go.activeInHierarchy) go.Message(message, arg);
			Rigidbody rb = self.attachedRigidbody;
			if (rb != null && !ReferenceEquals(rb.gameObject, go) && rb.gameObject.activeInHierarchy) rb.gameObject.Message(message, arg);
		}
	}

	public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }

	public struct AnimatorStateInfo
	{
		internal string name;
		public float normalizedTime { get; internal set; }
		/// <summary>
		/// Only the bare state name matches here; Unity also accepts the name prefixed with its
		/// layer.
		/// </summary>
		public bool IsName(string name) { return name == this.name; }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		float[] ikPositionWeights = new float[4], ikRotationWeights = new float[4];
		Dictionary<string, (string name, float length)> states = new Dictionary<string, (string, float)>();
		string state;
		float length, elapsed;

		public bool applyRootMotion;
		public float speed = 1f;
		// Host side, the controller: the state a trigger enters (name, length), and the default state it returns to.
		public string defaultState = "";
		public void AddState(string trigger, string name, float length) { states[trigger] = (name, length); }

		object Get(string name) { return parameters.TryGetValue(name, out object v) ? v : null; }

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return Get(name) is bool b && b; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name)
		{
			object v = Get(name);
			return v is int i ? i : v is float f ? (int)f : 0;
		}
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetFloat(string name, float value, float dampTime, float deltaTime)
		{
			float current = GetFloat(name);
			SetFloat(name, dampTime <= 0f ? value : current + (value - current) * Math.Min(1f, deltaTime / dampTime));
		}
		public float GetFloat(string name)
		{
			object v = Get(name);
			return v is float f ? f : v is int i ? i : 0f;
		}
		// A trigger is kept as a bool that stays set until ResetTrigger: there are no transitions to consume it.
		public void SetTrigger(string name)
		{
			parameters[name] = true;
			if (states.TryGetValue(name, out var s)) (state, length, elapsed) = (s.name, s.length, 0f);
		}
		public void ResetTrigger(string name) { parameters[name] = false; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			// The layerIndex argument is ignored, and the default state's normalizedTime stays 0,
			// whereas Unity's keeps advancing.
			return new AnimatorStateInfo { name = state ?? defaultState, normalizedTime = state == null ? 0f : elapsed / length };
		}

		// The IK goal's bone is the child named after it (LeftHand): placed toward the goal by its weight.
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ikPositionWeights[(int)goal] = value; }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition)
		{
			Transform bone = transform.Find(goal.ToString());
			if (bone != null) bone.position = Vector3.Lerp(bone.position, goalPosition, ikPositionWeights[(int)goal]);
		}
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { ikRotationWeights[(int)goal] = value; }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation)
		{
			Transform bone = transform.Find(goal.ToString());
			if (bone != null) bone.rotation = Quaternion.Slerp(bone.rotation, goalRotation, ikRotationWeights[(int)goal]);
		}

		// After Update: the current state plays on to its end, then the IK pass.
		internal override void EngineUpdate()
		{
			if (state != null && (elapsed += Time.deltaTime * speed) >= length) state = null;
			foreach (MonoBehaviour mb in gameObject.components.OfType<MonoBehaviour>().ToList())
				if (mb.started && mb.enabled && !mb.destroyed) Host.Call(mb, "OnAnimatorIK", 0);
		}

		internal override void OnCloned()
		{
			base.OnCloned();
			parameters = new Dictionary<string, object>(parameters);
			ikPositionWeights = (float[])ikPositionWeights.Clone();
			ikRotationWeights = (float[])ikRotationWeights.Clone();
		}
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		public bool isStopped;
		public Vector3 velocity { get; set; }
		bool hasDestination;
		Vector3 target;

		public Vector3 destination
		{
			get { return hasDestination ? target : transform.position; }
			set { SetDestination(value); }
		}
		/// <summary>
		/// No path is planned: the agent heads straight at the target and this always returns true,
		/// unlike Unity, which needs a NavMesh.
		/// </summary>
		public bool SetDestination(Vector3 target)
		{
			this.target = target;
			hasDestination = true;
			return true;
		}
		public void Stop() { isStopped = true; velocity = Vector3.zero; }
		public void Resume() { isStopped = false; }

		// The agent walks on the ground: distances and moves are horizontal, its height stays.
		Vector3 ToTarget
		{
			get
			{
				if (!hasDestination) return Vector3.zero;
				Vector3 d = target - transform.position;
				return new Vector3(d.x, 0f, d.z);
			}
		}
		public float remainingDistance { get { return ToTarget.magnitude; } }
		public Vector3 desiredVelocity
		{
			get
			{
				Vector3 d = ToTarget;
				if (isStopped || d.magnitude <= stoppingDistance || d.magnitude < 1e-5f) return Vector3.zero;
				return d.normalized * speed;
			}
		}

		internal override void EngineUpdate()
		{
			// Velocity jumps to full speed and the heading snaps at once, where Unity's agent
			// accelerates and turns at a limited rate.
			Vector3 v = desiredVelocity;
			velocity = v;
			if (v == Vector3.zero || Time.deltaTime <= 0f) return;
			Vector3 dir = v.normalized;
			float step = Math.Min(speed * Time.deltaTime, remainingDistance - stoppingDistance);
			transform.position += dir * step;
			Vector3 e = transform.eulerAngles;
			transform.eulerAngles = new Vector3(e.x, (float)(Math.Atan2(dir.x, dir.z) * 180.0 / Math.PI), e.z);
		}
	}
}
