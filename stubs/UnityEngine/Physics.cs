// Stand-in for the game engine's physics and navigation: gravity, rigidbodies moved by the fixed
// step, rays against the box colliders a scene places (axis-aligned boxes; other colliders have no
// shape here), and navigation agents that walk a straight line to their destination in place of a
// navigation mesh.
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>Where the ray meets this collider, if it does; a ray that starts inside misses.</summary>
		internal virtual bool Cast(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			return false;
		}
	}

	/// <summary>A box around the object's position, scaled with it; rotation is not applied.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.localScale;
			Vector3 half = new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), size.z * Math.Abs(s.z)) * 0.5f;
			Vector3 mid = transform.position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
			min = mid - half;
			max = mid + half;
		}

		internal override bool Cast(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
		{
			Bounds(out Vector3 min, out Vector3 max);
			float enter = float.NegativeInfinity, leave = float.PositiveInfinity;
			normal = Vector3.zero;
			distance = 0f;
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int axis = 0; axis < 3; axis++)
			{
				if (Math.Abs(d[axis]) < 1e-9f)
				{
					if (o[axis] < lo[axis] || o[axis] > hi[axis]) return false;
					continue;
				}
				float t1 = (lo[axis] - o[axis]) / d[axis], t2 = (hi[axis] - o[axis]) / d[axis];
				float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
				if (near > enter)
				{
					enter = near;
					normal = Vector3.zero;
					float side = d[axis] > 0f ? -1f : 1f;
					if (axis == 0) normal = new Vector3(side, 0f, 0f);
					if (axis == 1) normal = new Vector3(0f, side, 0f);
					if (axis == 2) normal = new Vector3(0f, 0f, side);
				}
				leave = Math.Min(leave, far);
			}
			if (enter > leave || enter < 0f) return false;
			distance = enter;
			return true;
		}
	}

	public class CapsuleCollider : Collider
	{
	}

	public class CharacterController : Collider
	{
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) =>
			Raycast(origin, direction, out hitInfo, float.PositiveInfinity, ~(1 << 2));

		/// <summary>The nearest enabled collider on a layer in the mask along the ray, within
		/// maxDistance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			Vector3 dir = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (Component c in Engine.components)
			{
				if (!(c is Collider col) || !col.enabled || !c.gameObject.active || c.destroyed) continue;
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (col.Cast(origin, dir, out float distance, out Vector3 normal) && distance <= best)
				{
					best = distance;
					found = true;
					hitInfo = new RaycastHit { point = origin + dir * distance, normal = normal, distance = distance, collider = col };
				}
			}
			return found;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;
		Vector3 pendingForce;

		/// <summary>A force for the next fixed step: the body's speed changes by force / mass times the
		/// step.</summary>
		public void AddForce(Vector3 force) => pendingForce += force;

		/// <summary>Moves a body that is not kinematic; a body that enters a box collider of another
		/// object comes to rest on its top.</summary>
		internal override void EngineFixedUpdate(float dt)
		{
			if (isKinematic) { pendingForce = Vector3.zero; return; }
			velocity += pendingForce / mass * dt;
			pendingForce = Vector3.zero;
			if (useGravity) velocity += Physics.gravity * dt;
			Vector3 p = transform.position + velocity * dt;
			foreach (Component c in Engine.components)
			{
				if (!(c is BoxCollider box) || !box.enabled || box.isTrigger || !c.gameObject.active || c.gameObject == gameObject) continue;
				box.Bounds(out Vector3 min, out Vector3 max);
				if (p.x < min.x || p.x > max.x || p.z < min.z || p.z > max.z || p.y < min.y || p.y >= max.y) continue;
				p.y = max.y;
				if (velocity.y < 0f) velocity.y = 0f;
			}
			transform.position = p;
		}
	}
}

namespace UnityEngine.AI
{
	/// <summary>Each frame an enabled agent that is not stopped walks straight toward its destination
	/// at its speed; velocity is the movement it made.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public Vector3 velocity;
		Vector3 target;
		bool hasPath, stopped;

		/// <summary>Only an enabled agent can be stopped or started; on a disabled one this does
		/// nothing.</summary>
		public bool isStopped
		{
			get => stopped;
			set { if (enabled && gameObject.active) stopped = value; }
		}

		/// <summary>The destination; with no path, the agent's position; off the navigation (disabled),
		/// a point at infinity.</summary>
		public Vector3 destination
		{
			get => !enabled || !gameObject.active ? Vector3.one * float.PositiveInfinity : hasPath ? target : transform.position;
			set => SetDestination(value);
		}

		public bool SetDestination(Vector3 target)
		{
			if (!enabled || !gameObject.active) return false;
			this.target = target;
			hasPath = true;
			return true;
		}

		public void Resume() => isStopped = false;

		internal override void EngineUpdate(float dt)
		{
			if (!hasPath || stopped || dt <= 0f) { velocity = Vector3.zero; return; }
			Vector3 from = transform.position;
			transform.position = Vector3.MoveTowards(from, target, speed * dt);
			velocity = (transform.position - from) / dt;
		}

		internal override void EnabledChanged()
		{
			if (enabled) return;
			hasPath = false;
			stopped = false;
			velocity = Vector3.zero;
		}
	}
}
