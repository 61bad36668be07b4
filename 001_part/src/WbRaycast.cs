/*
 * Casts a ray while remembering the collider last hit, testing that collider alone first and
 * falling back to a scene-wide Physics.Raycast only when it misses or none is remembered. A
 * fallback hit stores the new collider; a miss clears the flag, as Reset does on demand. The
 * generic path also records whether the hit collider carries a component of type T.
 */
using UnityEngine;

public class WbRaycast
{
	private Collider r_Collider;
	private bool hasCollider;

	private Ray ray;
	public RaycastHit hit;
	public bool hasComponent;
	public Component component;

	public changedCallback colliderChangedCallback;

	public delegate void changedCallback();

	public WbRaycast()
	{
		hasCollider = false;
		r_Collider = null;
		ray = default(Ray);
		hit = default(RaycastHit);
	}

	public T getComponent<T>() where T : Component
	{
			// Casts whatever the last generic fallback stored; null when nothing matched, and an
			// invalid cast exception if it was stored under another type.
			return (T)component;
	}

	public bool Fire(Vector3 origin, Vector3 direction, float distance = 1f, int layerMask = -1)
	{
		ray.origin = origin;
		ray.direction = direction.normalized;
		if (hasCollider && ray.direction != Vector3.zero)
		{
			// The cached test ignores layerMask, and a hit here leaves hasComponent and component
			// as an earlier call set them.
			if (r_Collider != null && r_Collider.Raycast(ray, out hit, distance))
			{
				return true;
			}
			else
			{
				return firePhysicsRaycast(distance, layerMask);
			}
		}
		else
		{
			return firePhysicsRaycast(distance, layerMask);
		}
	}

	public bool Fire<T>(Vector3 origin, Vector3 direction, float distance = 1f, int layerMask = -1) where T : Component
	{
		ray.origin = origin;
		ray.direction = direction.normalized;
		if (hasCollider && ray.direction != Vector3.zero)
		{
			if (r_Collider != null && r_Collider.Raycast(ray, out hit, distance))
			{
				return true;
			}
			else
			{
				return firePhysicsRaycast<T>(distance, layerMask);
			}
		}
		else
		{
			return firePhysicsRaycast<T>(distance, layerMask);
		}
	}

	public void Reset()
	{
		hasCollider = false;
	}

	private bool firePhysicsRaycast(float distance, int layerMask)
	{
		// A mask of -1 calls the overload without a mask, leaving Unity's default raycast layers
		// in effect.
		if (layerMask != -1)
		{
			if (Physics.Raycast(ray, out hit, distance, layerMask))
			{
				r_Collider = hit.collider;
				hasCollider = true;
				return true;
			}
			else
			{
				// r_Collider is kept, but the cleared flag makes the next Fire skip it.
				hasCollider = false;
				return false;
			}
		}
		else
		{
			if (Physics.Raycast(ray, out hit, distance))
			{
				r_Collider = hit.collider;
				hasCollider = true;
				return true;
			}
			else
			{
				hasCollider = false;
				return false;
			}
		}
	}

	private bool firePhysicsRaycast<T>(float distance, int layerMask) where T : Component
	{
		bool hasHitCollider;

		if (firePhysicsRaycast(distance, layerMask))
		{
			T testComponent = r_Collider.GetComponent<T>();
			if (testComponent != null)
			{
				hasComponent = true;
				component = testComponent;
			}
			else
			{
				hasComponent = false;
				component = null;
			}
			hasHitCollider = true;
		}
		else
		{
			hasComponent = false;
			component = null;
			hasHitCollider = false;
		}
		return hasHitCollider;
	}
}
