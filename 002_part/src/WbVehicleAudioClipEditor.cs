/*
 * Inspector for a vehicle audio clip. It draws the shared base settings, then an Audio frame of
 * clips, fades, volume, pitch and 3D distance fields, writing each edited value straight back to
 * the component on every GUI pass.
 */
using UnityEngine;
using UnityEditor;

/// <summary>
/// Editor for WbVehicleAudioClip.cs
/// </summary>
[CustomEditor(typeof(WbVehicleAudioClip), true)]
public class WbVehicleAudioClipEditor : WbVehicleComponentBaseEditor
{

    public static bool showDefaultInspector = false;

    public WbVehicleAudioClip editorTarget;

    public override void OnInspectorGUI()
    {

        if (editorTarget == null) { editorTarget = (WbVehicleAudioClip)target; }

        BaseEditorSettings(editorTarget);

        // The type is forced to audioClip each time the inspector draws, so any other value set
        // elsewhere is overwritten as soon as this inspector is shown.
        editorTarget.type = WbAudioType.audioClip;

        WbEditorGUI.BeginFrameBox("Audio");

        editorTarget.introClip = EditorGUILayout.ObjectField("Intro Clip", editorTarget.introClip, typeof(AudioClip), true) as AudioClip;

        editorTarget.mainClip = EditorGUILayout.ObjectField("Main Clip", editorTarget.mainClip, typeof(AudioClip), true) as AudioClip;

        editorTarget.outroClip = EditorGUILayout.ObjectField("Outro Clip", editorTarget.outroClip, typeof(AudioClip), true) as AudioClip;

        editorTarget.fadeLengthIntroToMain = EditorGUILayout.Slider("Fade Intro To Main", editorTarget.fadeLengthIntroToMain, 0, 5);

        editorTarget.fadeLengthMainToOutro = EditorGUILayout.Slider("Fade Main To Outro", editorTarget.fadeLengthMainToOutro, 0, 5);

        editorTarget.volumeLimit = EditorGUILayout.Slider("Volume Limit", editorTarget.volumeLimit, 0, 1);

        editorTarget.initialVolume = EditorGUILayout.Slider("Initial Volume", editorTarget.initialVolume, 0, 1);

        editorTarget.initialPitch = EditorGUILayout.Slider("Initial Pitch", editorTarget.initialPitch, 0, 1);

        editorTarget.fadeIn = EditorGUILayout.Toggle("Fade In", editorTarget.fadeIn);
        // The fade length fields appear only while their toggle is on. Turning a toggle off hides
        // the length but keeps its stored value.
        if (editorTarget.fadeIn)
        {
            editorTarget.fadeInLength = EditorGUILayout.Slider("Fade In Length", editorTarget.fadeInLength, 0, 5);

        }

        editorTarget.fadeOut = EditorGUILayout.Toggle("Fade Out", editorTarget.fadeOut);
        if (editorTarget.fadeOut)
        {
            editorTarget.fadeOutLength = EditorGUILayout.Slider("Fade Out Length", editorTarget.fadeOutLength, 0, 5);

        }

        editorTarget.audioRolloffMode = (AudioRolloffMode)EditorGUILayout.EnumPopup("Rolloff", editorTarget.audioRolloffMode);

        // Min and Max Distance are separate integer sliders over 0 to 200, so nothing here keeps
        // Min at or below Max.
        editorTarget.audioMinDistance = EditorGUILayout.IntSlider("Min Distance", editorTarget.audioMinDistance, 0, 200);

        editorTarget.audioMaxDistance = EditorGUILayout.IntSlider("Max Distance", editorTarget.audioMaxDistance, 0, 200);

        WbEditorGUI.EndFrameBox();
    }
}
