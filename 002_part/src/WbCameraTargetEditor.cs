/*
 * Draws the inspector for WbCameraTarget and its subclasses, since the attribute passes true,
 * writing each control's result straight back to the component's fields on every GUI pass. The
 * cast target and its GameObject are cached lazily the first time the inspector draws. All
 * controls sit in one boxed vertical block, ordered as identity, camera ranges, an optional
 * speed-zoom group, cockpit steering and the focal Transform. Values are edited through Unity's
 * layout controls and the WbEditorGUI helpers.
 */
using UnityEditor;
using UnityEngine;

[CustomEditor(typeof(WbCameraTarget), true)]
public class WbCameraTargetEditor : Editor
{
    public WbCameraTarget editorTarget;
    private GameObject goTarget;

    public static bool showDefaultInspector = false;

    public override void OnInspectorGUI()
    {
        // `target` is the object this inspector shows; the cast result is kept in a field so later
        // repaints skip the cast.
        if (editorTarget == null)
        {
            editorTarget = (WbCameraTarget)target;
        }
        if (goTarget == null)
        {
            goTarget = editorTarget.gameObject;
        }

        EditorGUILayout.Space();

        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            editorTarget.cameraName = EditorGUILayout.TextField("Name", editorTarget.cameraName);
            editorTarget.functionGroup = (WbVehicleFunctionGroup)WbEditorGUI.EnumPopup("Function Group", editorTarget.functionGroup, null, string.Empty, null, "Always");
            editorTarget.defaultTargetForFunctionGroup = WbEditorGUI.OnOffSwitch("Default Target", editorTarget.defaultTargetForFunctionGroup, true);
            editorTarget.cameraType = (WbCameraType)WbEditorGUI.EnumPopup("Camera Type", editorTarget.cameraType, null, string.Empty, null, "CharacterCamera", "CutsceneCamera", "DebugOrbitCamera");

            EditorGUILayout.Space();

            // The slider works on an int, so a stored value such as 60.7 is written back as 60 as
            // soon as this inspector draws, and any result is held between 10 and 170.
            editorTarget.fieldOfView = EditorGUILayout.IntSlider("Field Of View", (int)editorTarget.fieldOfView, 10, 170);
            editorTarget.moveDamping = WbEditorGUI.Slider("Damping", editorTarget.moveDamping, 0, 50);
            editorTarget.rotationSpeed = WbEditorGUI.Slider("Rotation Speed", editorTarget.rotationSpeed, 0, 20);
            // Min, max and start zoom are three independent sliders, each held only to 0..80;
            // nothing here forces min ≤ start ≤ max, so values like min 30, max 10 can be stored.
            editorTarget.minZoomDistance = WbEditorGUI.Slider("Min Zoom Distance", editorTarget.minZoomDistance, 0, 80);
            editorTarget.maxZoomDistance = WbEditorGUI.Slider("Max Zoom Distance", editorTarget.maxZoomDistance, 0, 80);
            editorTarget.startZoomDistance = WbEditorGUI.Slider("Start Zoom Distance", editorTarget.startZoomDistance, 0, 80);
            // The three tilt values are limited only to -180..180 each, with no ordering enforced
            // between start, min and max.
            editorTarget.startTilt = WbEditorGUI.Slider("Start Tilt", editorTarget.startTilt, -180, 180);
            editorTarget.minTilt = WbEditorGUI.Slider("Min Tilt", editorTarget.minTilt, -180, 180);
            editorTarget.maxTilt = WbEditorGUI.Slider("Max Tilt", editorTarget.maxTilt, -180, 180);
            editorTarget.cameraFollowMinSpeed = WbEditorGUI.Slider("Min Follow Speed", editorTarget.cameraFollowMinSpeed, 0, 25);

            EditorGUILayout.Space();

            editorTarget.vehicleSpeedZoomActive = WbEditorGUI.OnOffSwitch("Speed Zoom", editorTarget.vehicleSpeedZoomActive, true);

            // The three speed-zoom values are only drawn while the switch is on; turning it off
            // hides them but leaves their stored values unchanged.
            if (editorTarget.vehicleSpeedZoomActive)
            {
                editorTarget.vehicleSpeedZoomFactor = WbEditorGUI.Slider("Speed Zoom Factor", editorTarget.vehicleSpeedZoomFactor, 0.1f, 10f);
                editorTarget.vehicleSpeedZoomMinSpeed = WbEditorGUI.Slider("Speed Zoom MinSpeed", editorTarget.vehicleSpeedZoomMinSpeed, 1, 200);
                editorTarget.vehicleSpeedZoomMaxSpeed = WbEditorGUI.Slider("Speed Zoom MaxSpeed", editorTarget.vehicleSpeedZoomMaxSpeed, 1, 200);
            }

            EditorGUILayout.Space();

            editorTarget.cockpitSteerAngleLeft = WbEditorGUI.Slider("Cockpit SteerAngle Left", editorTarget.cockpitSteerAngleLeft, 0, 90);
            editorTarget.cockpitSteerAngleRight = WbEditorGUI.Slider("Cockpit SteerAngle Right", editorTarget.cockpitSteerAngleRight, 0, 90);
            editorTarget.lerpedSteerAngleFactor = WbEditorGUI.Slider("SteeringAngle Lerp", editorTarget.lerpedSteerAngleFactor, 0, 10);

            EditorGUILayout.Space();

            // The final argument true allows a Transform from the scene, not only from assets, to
            // be assigned.
            editorTarget.focalTarget = EditorGUILayout.ObjectField("Focal Target", editorTarget.focalTarget, typeof(Transform), true) as Transform;
        }
    }
}
