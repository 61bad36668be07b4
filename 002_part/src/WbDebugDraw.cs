using UnityEngine;

/// <summary>
/// Scene view drawing with Debug lines: an arrow along a direction and a sphere marker.
/// </summary>
public static class WbDebugDraw
{
    public static void Arrow(Vector3 position, Vector3 direction)
    {
        Debug.DrawLine(position, position + direction);
        Vector3 side = Vector3.Cross(direction, Mathf.Abs(direction.normalized.y) > 0.9f ? Vector3.right : Vector3.up).normalized * direction.magnitude * 0.15f;
        Debug.DrawLine(position + direction, position + direction * 0.8f + side);
        Debug.DrawLine(position + direction, position + direction * 0.8f - side);
    }

    /// <summary>
    /// Marks the sphere by its three diameters along the axes.
    /// </summary>
    public static void Sphere(Vector3 center, float radius, Color color)
    {
        Debug.DrawLine(center - Vector3.right * radius, center + Vector3.right * radius, color);
        Debug.DrawLine(center - Vector3.up * radius, center + Vector3.up * radius, color);
        Debug.DrawLine(center - Vector3.forward * radius, center + Vector3.forward * radius, color);
    }
}
