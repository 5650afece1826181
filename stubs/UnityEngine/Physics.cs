// Stand-in for Unity's physics, written for this project: not Unity's code. Plain: no gravity,
// axis-aligned boxes, enter messages only, push-out and reflection for moving bodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public bool isKinematic;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// Every mode adds its whole amount at once, with no time step: Force and Impulse are
			// divided by mass, Acceleration and VelocityChange are not. Unity instead spreads
			// Force and Acceleration over the physics step.
			velocity += mode == ForceMode.VelocityChange || mode == ForceMode.Acceleration ? force : force / mass;
		}
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	/// <summary>What the receiver of OnCollisionEnter hit: the other object.</summary>
	public class Collision
	{
		public GameObject gameObject;
		public Transform transform;
		public Rigidbody rigidbody;
		public Collider collider;
		public ContactPoint[] contacts;
	}

	internal static class Physics
	{
		internal static readonly List<Collider> s_Colliders = new List<Collider>();
		static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

		static Rigidbody Body(Collider c) => c.GetComponent<Rigidbody>();

		static void Bounds(Collider c, out Vector3 min, out Vector3 max)
		{
			var box = (BoxCollider)c;
			// The centre is added unscaled and unrotated, while Unity places a box collider's
			// centre in the object's local space. Any collider that is not a BoxCollider fails
			// this cast.
			Vector3 s = Vector3.Scale(box.size, c.transform.lossyScale) * 0.5f, mid = c.transform.position + box.center;
			s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			min = mid - s;
			max = mid + s;
		}

		/// <summary>The overlap on each axis; every one is above zero when the boxes overlap.</summary>
		static Vector3 Overlap(Collider a, Collider b)
		{
			Bounds(a, out Vector3 amin, out Vector3 amax);
			Bounds(b, out Vector3 bmin, out Vector3 bmax);
			var o = new Vector3();
			for (int i = 0; i < 3; i++)
				o[i] = Math.Min(amax[i], bmax[i]) - Math.Max(amin[i], bmin[i]);
			return o;
		}

		static bool Touch(Vector3 o) => o.x > 0 && o.y > 0 && o.z > 0;

		internal static void Step(float dt)
		{
			foreach (Rigidbody rb in Engine.s_Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components.OfType<Rigidbody>()).ToArray())
			{
				if (rb.isKinematic)
					continue;
				ConstantForce cf = rb.GetComponent<ConstantForce>();
				if (cf != null && cf.enabled)
					rb.velocity += cf.force / rb.mass * dt;
				rb.transform.position += rb.velocity * dt;
			}

			Collider[] live = s_Colliders.Where(c => c.gameObject.activeInHierarchy).ToArray();
			var touching = new HashSet<(Collider, Collider)>();
			var enters = new List<(Collider, Collider)>();
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length; j++)
				{
					Collider a = live[i], b = live[j];
					// Both sides of a pair need not move: one rigidbody is enough, and colliders
					// on the same object never meet.
					if (a.gameObject == b.gameObject || (Body(a) == null && Body(b) == null) || !Touch(Overlap(a, b)))
						continue;
					touching.Add((a, b));
					if (!s_Touching.Contains((a, b)))
						enters.Add((a, b));
				}
			s_Touching = touching;

			var done = new HashSet<(GameObject, GameObject)>();
			foreach ((Collider a, Collider b) in enters)
			{
				if (a.m_Destroyed || b.m_Destroyed || !done.Add((a.gameObject, b.gameObject)))
					continue;
				if (a.isTrigger || b.isTrigger)
				{
					Engine.Message(a.gameObject, "OnTriggerEnter", b);
					Engine.Message(b.gameObject, "OnTriggerEnter", a);
					continue;
				}
				Vector3 o = Overlap(a, b);
				if (!Touch(o))
				{
					touching.Remove((a, b));
					continue;
				}
				Bounds(a, out Vector3 amin, out Vector3 amax);
				Bounds(b, out Vector3 bmin, out Vector3 bmax);
				var point = new Vector3();
				for (int i = 0; i < 3; i++)
					point[i] = (Math.Max(amin[i], bmin[i]) + Math.Min(amax[i], bmax[i])) * 0.5f;
				PushOut(a, b, o);
				PushOut(b, a, o);
				Engine.Message(a.gameObject, "OnCollisionEnter", Describe(b, point));
				Engine.Message(b.gameObject, "OnCollisionEnter", Describe(a, point));
			}
		}

		static Collision Describe(Collider other, Vector3 point) => new Collision
		{
			gameObject = other.gameObject, transform = other.transform, rigidbody = Body(other), collider = other,
			contacts = new[] { new ContactPoint { point = point } }
		};

		/// <summary>
		/// A moving body leaves the other box along the axis of least overlap among those it moves in
		/// toward the other, and its velocity on that axis turns back.
		/// </summary>
		static void PushOut(Collider self, Collider other, Vector3 overlap)
		{
			Rigidbody rb = Body(self);
			if (rb == null || rb.isKinematic || rb.velocity == Vector3.zero)
				return;
			Vector3 away = self.transform.position + ((BoxCollider)self).center - other.transform.position - ((BoxCollider)other).center;
			int axis = -1;
			for (int i = 0; i < 3; i++)
				if (rb.velocity[i] * away[i] < 0 && (axis < 0 || overlap[i] < overlap[axis]))
					axis = i;
			if (axis < 0)
				return;
			Vector3 shift = new Vector3();
			shift[axis] = away[axis] < 0 ? -overlap[axis] : overlap[axis];
			self.transform.position += shift;
			Vector3 v = rb.velocity;
			v[axis] = -v[axis];
			rb.velocity = v;
		}

		internal static void Clear() => s_Touching.Clear();
	}
}
