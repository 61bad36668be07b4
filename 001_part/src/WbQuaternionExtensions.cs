using UnityEngine;

public static class WbQuaternionExtensions
{
    /// <summary>
	/// Computes the local rotation for a quaternion, given the parent rotation, and the current rotation, in world space.
	/// </summary>
	public static Quaternion getLocalRotation(this Quaternion quaterinion, Quaternion parentRotation)
	{
		return Quaternion.Inverse(parentRotation) * quaterinion;
	}
	
	/// <summary>
	/// Computes the world rotation for a quaternion, given the parent rotation, and the current local rotation- equivalent to:
	/// worldRotation = parentRotation * localRotation;
	/// </summary>
	public static Quaternion getWorldRotation(this Quaternion quaterinion, Quaternion parentRotation)
	{
		return parentRotation * quaterinion;
	}

    public static Quaternion xzCleared(this Quaternion rotation)
    {
        // Keeps only the yaw, so a yaw of 30 degrees with any pitch or roll becomes a pure 30
        // degree turn about y.
        return Quaternion.Euler(new Vector3(0, rotation.eulerAngles.y, 0));
    }
}
