/*
 * Custom Unity inspector and scene view drawing for WbEarthUnload components. The inspector draws
 * the shared base settings, a yellow splitter, then the base class inspector. When showRaycast is
 * on, the scene view draws a downward probe ray, a green unload rectangle at the stop height and a
 * yellow marker sphere. Awake caches the target so both callbacks read the same component.
 */
using System;
using Object = UnityEngine.Object;
using UnityEngine;
using UnityEditor;

/// <summary>
/// Inspector extension for the <see><cref>WbEarthUnload</cref></see> script.
/// </summary>
[CustomEditor(typeof(WbEarthUnload))]
public class WbEarthUnloadEditor : WbVehicleComponentBaseEditor
{
    private WbEarthUnload editorTarget;

    public void Awake()
    {
        // OnSceneGUI reads editorTarget without a null check, so this cache must be set before the
        // scene view draws.
        editorTarget = (WbEarthUnload)target;
    }

    public override void OnInspectorGUI()
    {
        BaseEditorSettings(editorTarget);

        WbEditorSplitter.Splitter(Color.yellow, 2);

        base.OnInspectorGUI();
    }

    public void OnSceneGUI()
    {
        if (editorTarget.showRaycast)
        {
            // The ray starts 5 units above the world position of raycastOffset and points straight
            // down; Debug.DrawRay draws it raycastLength long, so with a length under 5 the line
            // ends above the offset point.
            Ray raycastRay = new Ray(editorTarget.transform.TransformPoint(editorTarget.raycastOffset) + Vector3.up * 5, Vector3.down);
            Debug.DrawRay(raycastRay.origin, raycastRay.direction.normalized * editorTarget.raycastLength, Color.red);

            // All four corners share the ray's x and z and sit at the pivot height plus
            // unloadStopHeight. unloadWidth spans world x and unloadHeight spans world z, so the
            // rectangle does not turn with the object; with width 2 and height 4, p1 is offset
            // (+1, 0, +2) and p3 (-1, 0, -2).
            Vector3 p1 = new Vector3(raycastRay.origin.x, editorTarget.transform.position.y + editorTarget.unloadStopHeight, raycastRay.origin.z) + new Vector3(editorTarget.unloadWidth * 0.5f, 0, editorTarget.unloadHeight * 0.5f);
            Vector3 p2 = new Vector3(raycastRay.origin.x, editorTarget.transform.position.y + editorTarget.unloadStopHeight, raycastRay.origin.z) + new Vector3(-editorTarget.unloadWidth * 0.5f, 0, editorTarget.unloadHeight * 0.5f);
            Vector3 p3 = new Vector3(raycastRay.origin.x, editorTarget.transform.position.y + editorTarget.unloadStopHeight, raycastRay.origin.z) + new Vector3(-editorTarget.unloadWidth * 0.5f, 0, -editorTarget.unloadHeight * 0.5f);
            Vector3 p4 = new Vector3(raycastRay.origin.x, editorTarget.transform.position.y + editorTarget.unloadStopHeight, raycastRay.origin.z) + new Vector3(editorTarget.unloadWidth * 0.5f, 0, -editorTarget.unloadHeight * 0.5f);

            Debug.DrawLine(p1, p2, Color.green);
            Debug.DrawLine(p2, p3, Color.green);
            Debug.DrawLine(p3, p4, Color.green);
            Debug.DrawLine(p4, p1, Color.green);

            // Marks the stop height straight above the pivot, independent of raycastOffset.
            WbDebugDraw.Sphere(editorTarget.transform.position + new Vector3(0, editorTarget.unloadStopHeight, 0), 0.2f , Color.yellow);

        }
    }
}
