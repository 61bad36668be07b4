using System.Linq;
using UnityEngine;

public static class BoundsExtensions
{
    /// <summary>
    /// Returns the world space points of all corners of the bounds box.
    /// </summary>
    /// <param name="bounds">The target bounds</param>
    public static Vector3[] GetWorldPoints(this Bounds bounds)
    {
        // Corner order: index bit 0 picks the x side (0 = +x, 1 = -x), bit 1 the y side and bit 2
        // the z side.
        var points = new Vector3[8];

        var center = bounds.center;
        var extent = bounds.extents;

        var xp = center.x + extent.x;
        var xn = center.x - extent.x;
        var yp = center.y + extent.y;
        var yn = center.y - extent.y;
        var zp = center.z + extent.z;
        var zn = center.z - extent.z;

        points[0] = new Vector3(xp, yp, zp);
        points[1] = new Vector3(xn, yp, zp);
        points[2] = new Vector3(xp, yn, zp);
        points[3] = new Vector3(xn, yn, zp);

        points[4] = new Vector3(xp, yp, zn);
        points[5] = new Vector3(xn, yp, zn);
        points[6] = new Vector3(xp, yn, zn);
        points[7] = new Vector3(xn, yn, zn);

        return points;
    }

    /// <summary>
    /// Checks if bounds has Zero Volume (e.g. a flat sprite plane).
    /// </summary>
    /// <param name="bounds">The target bounds</param>
    /// <returns>True, if the bounds has zero volume, that means the width, height, or depth is zero or very near to zero.</returns>
    public static bool HasZeroVolume(this Bounds bounds)
    {
        // The 0.01 threshold is in world units, so thin but real boxes under one centimetre-scale
        // unit also count as zero volume.
        return (Mathf.Abs(bounds.size.x) < 0.01f || Mathf.Abs(bounds.size.y) < 0.01f || Mathf.Abs(bounds.size.z) < 0.01f);
    }

    /// <summary>
    /// Computes the screen rectangle to which a Bounds is projected.
    /// </summary>
    /// <param name="bounds">The bouds to project</param>
    /// <param name="camera">The target camera to which the bounds are to be projected</param>
    /// <returns>The screen rectangle in which the bounds is projected.</returns>
    public static Rect GetScreenRect(this Bounds bounds, Camera camera)
    {
        var points = bounds.GetWorldPoints();
        var screenPoints = new Vector3[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            screenPoints[i] = camera.WorldToScreenPoint(points[i]);
        }

        var minX = screenPoints.Min(point => point.x);
        var maxX = screenPoints.Max(point => point.x);
        var minY = screenPoints.Min(point => point.y);
        var maxY = screenPoints.Max(point => point.y);
        // The +1 keeps the rect at least one pixel wide when all corners project to the same x;
        // likewise for height.
        var width = maxX - minX + 1;
        var height = maxY - minY + 1;
        var rect = new Rect(minX, minY, width, height);

        // Each edge is clamped to one pixel inside the screen, so bounds partly off screen give a
        // rect trimmed to the visible area.
        rect.xMin = Mathf.Clamp(rect.xMin, 1, Screen.width - 1);
        rect.xMax = Mathf.Clamp(rect.xMax, 1, Screen.width - 1);
        rect.yMin = Mathf.Clamp(rect.yMin, 1, Screen.height - 1);
        rect.yMax = Mathf.Clamp(rect.yMax, 1, Screen.height - 1);

        return rect;
    }
}
