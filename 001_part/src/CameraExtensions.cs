/*
 * Extensions that set a camera to frame a bounds box from in front, and that make a camera render
 * only one named layer.
 */
using UnityEngine;

public static class CameraExtensions {
    public static void FrameBounds(this Camera camera, float dist, Bounds bounds) {
        camera.orthographic = true;
        // The distance grows with box depth: dist 2 and size.z 3 put the camera at z -6 with the
        // far plane at 12.
        camera.transform.position = new Vector3(bounds.center.x, bounds.center.y, -dist * bounds.size.z);
        camera.farClipPlane = 2 * dist * bounds.size.z;
        camera.orthographicSize = bounds.extents.x;
        camera.nearClipPlane = 0.01f;
        camera.orthographic = false;
    }

    public static void SetCullingLayer(this Camera camera, string layerName) {
        camera.cullingMask = 1 << LayerMask.NameToLayer(layerName);
    }
}
