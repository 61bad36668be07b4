// Stand-in for Unity's physics: rigidbodies, colliders and joints hold their settings (there is no
// simulation); Physics answers raycasts and sphere checks with plain geometry against the box,
// sphere, capsule and mesh-bounds colliders of the scene, each in its own orientation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
	public enum ConfigurableJointMotion { Locked, Limited, Free }
	public enum RotationDriveMode { XYAndZ, Slerp }
	public enum JointProjectionMode { None, PositionAndRotation, PositionOnly }
	public enum PhysicMaterialCombine { Average, Minimum = 2, Multiply = 1, Maximum = 3 }

	public class Rigidbody : Component {
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public bool freezeRotation { get; set; }
		public bool detectCollisions { get; set; } = true;
		public RigidbodyInterpolation interpolation { get; set; }
		public CollisionDetectionMode collisionDetectionMode { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public Vector3 centerOfMass { get; set; }
		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }
		public Vector3 inertiaTensor { get; set; } = Vector3.one;
		public Quaternion inertiaTensorRotation { get; set; } = Quaternion.identity;
		public float maxAngularVelocity { get; set; } = 7f;
		public int solverIterationCount { get; set; } = 6;
		public float sleepVelocity { get; set; } = 0.14f;
		public float sleepAngularVelocity { get; set; } = 0.14f;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		bool sleeping;
		public void WakeUp() { sleeping = false; }
		/// <summary>
		/// Nothing here sets sleeping to true, so IsSleeping always returns false; in Unity a body
		/// at rest falls asleep and this returns true.
		/// </summary>
		public bool IsSleeping() { return sleeping; }
	}

	public class PhysicMaterial : Object {
		public float dynamicFriction { get; set; } = 0.6f;
		public float staticFriction { get; set; } = 0.6f;
		public float bounciness { get; set; }
		public PhysicMaterialCombine frictionCombine { get; set; }
		public PhysicMaterialCombine bounceCombine { get; set; }
	}

	public class Collider : Component {
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public bool isTrigger { get; set; }
		public PhysicMaterial sharedMaterial { get; set; }
		public PhysicMaterial material { get { return sharedMaterial; } set { sharedMaterial = value; } }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		// The collider's own shape in local space, as a box; the world bounds enclose it.
		internal virtual Bounds localBounds { get { return new Bounds(Vector3.zero, Vector3.zero); } }
		public Bounds bounds {
			get {
				Bounds lb = localBounds;
				var b = new Bounds(transform.TransformPoint(lb.center), Vector3.zero);
				for (int i = 0; i < 8; i++) b.Encapsulate(transform.TransformPoint(lb.center + Vector3.Scale(lb.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
				return b;
			}
		}
		// Distance along the ray to the collider's shape, or -1.
		internal virtual float hitDistance(Ray ray) {
			Matrix4x4 toLocal = transform.worldToLocalMatrix;
			var local = new Ray(toLocal.MultiplyPoint3x4(ray.origin), toLocal.MultiplyVector(ray.direction));
			float d;
			if (!localBounds.IntersectRay(local, out d) || d < 0f) return -1f;
			return Vector3.Distance(ray.origin, transform.TransformPoint(local.GetPoint(d)));
		}
		// Distance from a world point to the collider's shape, 0 inside; here a box in its own orientation.
		internal virtual float distance(Vector3 point) {
			Vector3 local = transform.InverseTransformPoint(point);
			return Vector3.Distance(point, transform.TransformPoint(localBounds.ClosestPoint(local)));
		}
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			float d = hitDistance(ray);
			if (d < 0f || d > distance) return false;
			// The normal is just the reversed ray direction, not the surface normal Unity reports
			// at the hit point.
			hitInfo = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = this, normal = -ray.direction };
			return true;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Bounds localBounds { get { return new Bounds(center, size); } }
	}
	public class SphereCollider : Collider {
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override Bounds localBounds { get { return new Bounds(center, Vector3.one * radius * 2f); } }
		internal override float hitDistance(Ray ray) {
			Vector3 c = transform.TransformPoint(center), oc = ray.origin - c;
			float r = radius * Mathf.Max(transform.lossyScale.x, transform.lossyScale.y, transform.lossyScale.z);
			float b = Vector3.Dot(oc, ray.direction), disc = b * b - (oc.sqrMagnitude - r * r);
			if (disc < 0f) return -1f;
			float t = -b - Mathf.Sqrt(disc);
			return t >= 0f ? t : -1f;
		}
		internal override float distance(Vector3 point) {
			float r = radius * Mathf.Max(transform.lossyScale.x, transform.lossyScale.y, transform.lossyScale.z);
			return Mathf.Max(0f, Vector3.Distance(point, transform.TransformPoint(center)) - r);
		}
	}
	/// <summary>
	/// With no hitDistance override, raycasts test the capsule's box from localBounds, so they can
	/// hit corners that Unity's rounded ends would miss.
	/// </summary>
	public class CapsuleCollider : Collider {
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;
		internal override Bounds localBounds {
			get { Vector3 s = Vector3.one * radius * 2f; s[direction] = Mathf.Max(height, radius * 2f); return new Bounds(center, s); }
		}
		// The distance to the segment between the end spheres' centres, less the radius.
		internal override float distance(Vector3 point) {
			Vector3 half = Vector3.zero;
			half[direction] = Mathf.Max(0f, height / 2f - radius);
			Vector3 a = transform.TransformPoint(center - half), ab = transform.TransformPoint(center + half) - a;
			float t = ab.sqrMagnitude < Mathf.Epsilon ? 0f : Mathf.Clamp01(Vector3.Dot(point - a, ab) / ab.sqrMagnitude);
			float r = radius * Mathf.Max(transform.lossyScale.x, transform.lossyScale.y, transform.lossyScale.z);
			return Mathf.Max(0f, Vector3.Distance(point, a + ab * t) - r);
		}
	}
	public class MeshCollider : Collider {
		public Mesh sharedMesh { get; set; }
		public bool convex { get; set; }
		public bool smoothSphereCollisions { get; set; }
		internal override Bounds localBounds { get { return sharedMesh == null ? base.localBounds : sharedMesh.bounds; } }
	}

	public struct JointSpring { public float spring, damper, targetPosition; }
	public struct JointLimits { public float min, max, minBounce, maxBounce; }
	public struct JointMotor { public float targetVelocity, force; public bool freeSpin; }
	public struct SoftJointLimit { public float limit, bounciness, spring, damper; }
	public struct JointDrive { public float positionSpring, positionDamper, maximumForce; public JointDriveMode mode; }
	public enum JointDriveMode { None, Position, Velocity, PositionAndVelocity }

	// As in Unity, a joint brings the Rigidbody it moves.
	[RequireComponent(typeof(Rigidbody))]
	public class Joint : Component {
		public Rigidbody connectedBody { get; set; }
		public Vector3 anchor { get; set; }
		public Vector3 connectedAnchor { get; set; }
		public bool autoConfigureConnectedAnchor { get; set; } = true;
		public Vector3 axis { get; set; } = Vector3.right;
		public float breakForce { get; set; } = Mathf.Infinity;
		public float breakTorque { get; set; } = Mathf.Infinity;
		public bool enableCollision { get; set; }
	}
	public class FixedJoint : Joint { }
	public class HingeJoint : Joint {
		public bool useSpring { get; set; }
		public JointSpring spring { get; set; }
		public bool useMotor { get; set; }
		public JointMotor motor { get; set; }
		public bool useLimits { get; set; }
		public JointLimits limits { get; set; }
		public float angle { get; internal set; }
		public float velocity { get; internal set; }
	}
	public class ConfigurableJoint : Joint {
		public Vector3 secondaryAxis { get; set; } = Vector3.up;
		public ConfigurableJointMotion xMotion { get; set; } = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion yMotion { get; set; } = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion zMotion { get; set; } = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion angularXMotion { get; set; } = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion angularYMotion { get; set; } = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion angularZMotion { get; set; } = ConfigurableJointMotion.Free;
		public SoftJointLimit linearLimit { get; set; }
		public SoftJointLimit lowAngularXLimit { get; set; }
		public SoftJointLimit highAngularXLimit { get; set; }
		public SoftJointLimit angularYLimit { get; set; }
		public SoftJointLimit angularZLimit { get; set; }
		public Vector3 targetPosition { get; set; }
		public Vector3 targetVelocity { get; set; }
		public JointDrive xDrive { get; set; }
		public JointDrive yDrive { get; set; }
		public JointDrive zDrive { get; set; }
		public Quaternion targetRotation { get; set; } = Quaternion.identity;
		public Vector3 targetAngularVelocity { get; set; }
		public RotationDriveMode rotationDriveMode { get; set; }
		public JointDrive angularXDrive { get; set; }
		public JointDrive angularYZDrive { get; set; }
		public JointDrive slerpDrive { get; set; }
		public JointProjectionMode projectionMode { get; set; }
		public float projectionDistance { get; set; } = 0.1f;
		public float projectionAngle { get; set; } = 180f;
		public bool configuredInWorldSpace { get; set; }
		public bool swapBodies { get; set; }
	}

	public struct WheelFrictionCurve { public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness; }
	public struct WheelHit {
		public Vector3 point, normal, forwardDir, sidewaysDir;
		public float force, forwardSlip, sidewaysSlip;
		public Collider collider;
	}
	public class WheelCollider : Collider {
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float suspensionDistance { get; set; } = 0.3f;
		public JointSpring suspensionSpring { get; set; } = new JointSpring { spring = 35000f, damper = 4500f, targetPosition = 0.5f };
		public float forceAppPointDistance { get; set; }
		public float mass { get; set; } = 20f;
		public float wheelDampingRate { get; set; } = 0.25f;
		public WheelFrictionCurve forwardFriction { get; set; } = new WheelFrictionCurve { extremumSlip = 0.4f, extremumValue = 1f, asymptoteSlip = 0.8f, asymptoteValue = 0.5f, stiffness = 1f };
		public WheelFrictionCurve sidewaysFriction { get; set; } = new WheelFrictionCurve { extremumSlip = 0.2f, extremumValue = 1f, asymptoteSlip = 0.5f, asymptoteValue = 0.75f, stiffness = 1f };
		public float motorTorque { get; set; }
		public float brakeTorque { get; set; }
		public float steerAngle { get; set; }
		/// <summary>
		/// Both are fixed here, never grounded and zero rpm; Unity reports the simulated wheel's
		/// contact and spin.
		/// </summary>
		public bool isGrounded { get { return false; } }
		public float rpm { get { return 0f; } }
		internal override Bounds localBounds { get { return new Bounds(center, new Vector3(0f, radius * 2f, radius * 2f)); } }
	}

	/// <summary>
	/// Empty here, with none of the contact points, relative velocity or other collider that
	/// Unity's Collision carries.
	/// </summary>
	public class Collision { }

	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public static class Physics {
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;
		static IEnumerable<Collider> colliders(int layerMask) {
			return Object.FindObjectsOfType<Collider>().Where(c => c.enabled && ((1 << c.gameObject.layer) & layerMask) != 0);
		}
		public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			var hits = new List<RaycastHit>();
			foreach (Collider c in colliders(layerMask)) { RaycastHit h; if (c.Raycast(ray, out h, distance)) hits.Add(h); }
			// Hits come back nearest first here; Unity gives RaycastAll results in no set order.
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hitInfo = hits.FirstOrDefault();
			return hits.Length > 0;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) {
			return colliders(layerMask).Where(c => c.distance(position) <= radius).ToArray();
		}
		public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers) { return OverlapSphere(position, radius, layerMask).Length > 0; }
	}
}
