// Stand-in for the game engine's physics (UnityEngine): rigidbodies moving under gravity, sphere
// and box colliders in world space, raycasts, and trigger and collision callbacks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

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
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject => collider.gameObject;
	}

	public struct Bounds
	{
		public Vector3 center, extents;
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public bool useGravity = true;
		Vector3 v, w;
		public Vector3 velocity { get { return v; } set { v = value; } }
		public Vector3 angularVelocity { get { return w; } set { w = value; } }
		/// <summary>
		/// Force and Acceleration are scaled by a fixed 0.02 s step and change velocity at once,
		/// where Unity uses Time.fixedDeltaTime and applies queued forces at the next physics step.
		/// Impulse divides by mass, and VelocityChange adds as is. Example: Force (0,10,0) on mass
		/// 2 adds (0,0.1,0) to velocity.
		/// </summary>
		static Vector3 Change(Vector3 f, ForceMode mode, float mass) =>
			mode == ForceMode.Force ? f * (0.02f / mass) : mode == ForceMode.Acceleration ? f * 0.02f : mode == ForceMode.Impulse ? f / mass : f;
		public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
		public void AddForce(Vector3 force, ForceMode mode) { v += Change(force, mode, mass); }
		/// <summary>
		/// Torque is divided by mass here, not by the inertia tensor that Unity uses.
		/// </summary>
		public void AddRelativeTorque(Vector3 torque, ForceMode mode) { w += Change(transform.TransformDirection(torque), mode, mass); }
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier, ForceMode mode)
		{
			Vector3 d = transform.position - position + Vector3.up * upwardsModifier;
			float dist = d.magnitude;
			if (dist > radius) return;
			v += Change(d.normalized * force * (1 - dist / radius), mode, mass);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { var rb = t.GetComponent<Rigidbody>(); if (rb) return rb; } return null; }
		}
		/// <summary>
		/// Every collider sits on its transform's position, with no center offset as Unity
		/// colliders have.
		/// </summary>
		internal Vector3 worldCenter => transform.position;
		internal virtual Vector3 Half => Vector3.zero;
		public Bounds bounds
		{
			get
			{
				Vector3 h = Half, e = Vector3.zero;
				Quaternion q = transform.rotation;
				foreach (Vector3 axis in new[] { new Vector3(h.x, 0, 0), new Vector3(0, h.y, 0), new Vector3(0, 0, h.z) })
				{
					Vector3 a = q * axis;
					e += new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z));
				}
				return new Bounds { center = worldCenter, extents = this is SphereCollider ? h : e };
			}
		}
		/// <summary>Nearest point of this collider to p (p itself when inside).</summary>
		internal virtual Vector3 Closest(Vector3 p) => worldCenter;
		internal virtual bool Raycast(Ray ray, out float distance) { distance = 0; return false; }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal float worldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
		internal override Vector3 Half => Vector3.one * worldRadius;
		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 d = p - worldCenter;
			return d.magnitude <= worldRadius ? p : worldCenter + d.normalized * worldRadius;
		}
		internal override bool Raycast(Ray ray, out float distance)
		{
			Vector3 oc = ray.origin - worldCenter;
			float b = Vector3.Dot(oc, ray.direction), c = Vector3.Dot(oc, oc) - worldRadius * worldRadius, disc = b * b - c;
			distance = 0;
			if (disc < 0) return false;
			float s = (float)Math.Sqrt(disc);
			distance = -b - s >= 0 ? -b - s : -b + s;
			return distance >= 0;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Half { get { Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
		internal override Vector3 Closest(Vector3 p)
		{
			Quaternion q = transform.rotation;
			Vector3 l = Quaternion.Inverse(q) * (p - worldCenter), h = Half;
			l = new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z));
			return worldCenter + q * l;
		}
		internal override bool Raycast(Ray ray, out float distance)
		{
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 o = inv * (ray.origin - worldCenter), d = inv * ray.direction, h = Half;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < -h[i] || o[i] > h[i]) return false; continue; }
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			if (tmax < tmin || tmax < 0) return false;
			distance = tmin >= 0 ? tmin : tmax;
			return true;
		}
	}

	public class FixedJoint : Component
	{
		/// <summary>
		/// No constraint is applied and the joint never breaks, unlike Unity, which holds the
		/// bodies together and breaks the joint past this force.
		/// </summary>
		public float breakForce = float.PositiveInfinity;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static void Reset() { gravity = new Vector3(0, -9.81f, 0); touching.Clear(); }

		static IEnumerable<Collider> Colliders(int mask) =>
			Engine.Live<Collider>().Where(c => c.enabled && (mask & (1 << c.gameObject.layer)) != 0);

		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, ~(1 << 2));
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			var ray = new Ray(origin, direction);
			hit = default(RaycastHit);
			float best = maxDistance;
			foreach (Collider c in Colliders(layerMask))
				if (c.Raycast(ray, out float d) && d <= best)
				{
					best = d;
					hit = new RaycastHit { collider = c, distance = d, point = ray.origin + ray.direction * d };
				}
			return hit.collider != null;
		}

		/// <summary>
		/// Bodies move with no drag, and contacts only send OnTriggerEnter or OnCollisionEnter.
		/// Nothing is pushed apart, and there are no Stay or Exit callbacks, unlike Unity.
		/// </summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody rb in Engine.Live<Rigidbody>())
			{
				if (rb.useGravity) rb.velocity += gravity * dt;
				rb.transform.position += rb.velocity * dt;
				Vector3 w = rb.angularVelocity;
				if (w.magnitude > 1e-6f) rb.transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * rb.transform.rotation;
			}
			var all = Colliders(~0).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb) continue;
					Vector3 pb = b.Closest(a.worldCenter), pa = a.Closest(pb);
					if ((pa - pb).magnitude > 1e-4f) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					if (a.isTrigger || b.isTrigger)
					{
						Send(a, "OnTriggerEnter", b);
						Send(b, "OnTriggerEnter", a);
					}
					else
					{
						var point = new[] { new ContactPoint { point = pb } };
						Send(a, "OnCollisionEnter", new Collision { collider = b, contacts = point });
						Send(b, "OnCollisionEnter", new Collision { collider = a, contacts = point });
					}
				}
			touching = now;
		}
		static void Send(Collider c, string method, object arg)
		{
			if (!c) return;
			c.gameObject.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody rb = c.attachedRigidbody;
			if (rb && rb.gameObject != c.gameObject) rb.gameObject.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
