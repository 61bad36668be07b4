/*
 * Draws the WbVehicleSound inspector in five collapsible boxes. General and AudioClips assign
 * edited values straight to the component. RPM, Transmission and Velocity instead edit three lists
 * through serializedObject, each drawn as rows with a '-' remove button, a min/max range slider
 * and an audio loop field, plus a '+' add button. Each list box calls Update before reading, so
 * the serialized copy picks up the direct writes made above before ApplyModifiedProperties writes
 * it back. Removing an element returns from the method, so later boxes are not drawn that frame.
 */
using UnityEditor;
using UnityEngine;

[CustomEditor(typeof (WbVehicleSound), true)]
public class WbVehicleSoundEditor : WbVehicleComponentBaseEditor
{
  /// <summary>
  /// These flags are static, so the expanded state of each box is shared by every inspector of this
  /// type.
  /// </summary>
  private static bool foldoutGeneral = false;
  private static bool foldoutAudioclips = false;
  private static bool foldoutRpm = false;
  private static bool foldoutTransmission = false;
  private static bool foldoutVelocity = false;
  public static bool showDefaultInspector = false;
  public WbVehicleSound editorTarget;
  private GameObject goTarget;
  public int minV = 1;
  public int maxV = 50;

  public override void OnInspectorGUI()
  {
    if (this.editorTarget == null)
      this.editorTarget = (WbVehicleSound) this.target;
    if (this.goTarget == null)
      this.goTarget = this.editorTarget.gameObject;
    this.Space();
    this.BaseEditorSettings(this.editorTarget, false);
    using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
    {
      WbVehicleSoundEditor.foldoutGeneral = WbEditorGUI.Foldout(WbVehicleSoundEditor.foldoutGeneral, "General");
      if (WbVehicleSoundEditor.foldoutGeneral)
      {
        this.editorTarget.engineStartOffset = EditorGUILayout.FloatField("Engine Start Offset", this.editorTarget.engineStartOffset);
        // engineIdleRPM goes through an int cast, which drops any fraction. A stored 850.7 is
        // shown as 850, and because the result is assigned back on every draw, the field holds 850
        // once this box has been drawn open.
        this.editorTarget.engineIdleRPM = EditorGUILayout.IntSlider("Idle RPM", (int) this.editorTarget.engineIdleRPM, 0, 8000);
        this.editorTarget.gearCount = EditorGUILayout.IntSlider("Gear Count", this.editorTarget.gearCount, 2, 15);
        this.editorTarget.transmissionRatio = EditorGUILayout.FloatField("Transmission Ratio", this.editorTarget.transmissionRatio);
        WbEditorSplitter.Splitter(WbEditorGUIColors.darkGrey, 1f);
        // Each MinMaxSlider edits a pair of fields in place through ref, with dark grey splitters
        // between the pairs. The ranges are 0 to 8000 for gear change RPM, 0 to 10 for gear change
        // speed, 0 to 1 for impact volume and 0.1 to 1 for impact pitch.
        WbEditorGUI.MinMaxSlider("Gear RPM", ref this.editorTarget.engineGearDownRPM, ref this.editorTarget.engineGearUpRPM, "Down", "Up", 0.0f, 8000f);
        WbEditorSplitter.Splitter(WbEditorGUIColors.darkGrey, 1f);
        WbEditorGUI.MinMaxSlider("Gear Down/Up Speed", ref this.editorTarget.engineGearDownSpeed, ref this.editorTarget.engineGearUpSpeed, "Down", "Up", 0.0f, 10f);
        WbEditorSplitter.Splitter(WbEditorGUIColors.darkGrey, 1f);
        WbEditorGUI.MinMaxSlider("Impact Volume", ref this.editorTarget.impactMinVolume, ref this.editorTarget.impactMaxVolume, "Min", "Max", 0.0f, 1f);
        WbEditorSplitter.Splitter(WbEditorGUIColors.darkGrey, 1f);
        WbEditorGUI.MinMaxSlider("Impact Pitch", ref this.editorTarget.impactMinPitch, ref this.editorTarget.impactMaxPitch, "Min", "Max", 0.1f, 1f);
      }
    }
    using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
    {
      WbVehicleSoundEditor.foldoutAudioclips = WbEditorGUI.Foldout(WbVehicleSoundEditor.foldoutAudioclips, "AudioClips");
      if (WbVehicleSoundEditor.foldoutAudioclips)
      {
        // Enter through Horn, plus Body Impact, take WbVehicleAudioClip objects. Brake, Reverse
        // Beep, Skid and Offroad take WbVehicleAudioSource. Each ObjectField accepts only objects
        // of its given type, including scene objects.
        this.editorTarget.audioVehicleEnter = EditorGUILayout.ObjectField("Enter", this.editorTarget.audioVehicleEnter, typeof (WbVehicleAudioClip), true) as WbVehicleAudioClip;
        this.editorTarget.audioVehicleExit = EditorGUILayout.ObjectField("Exit", this.editorTarget.audioVehicleExit, typeof (WbVehicleAudioClip), true) as WbVehicleAudioClip;
        this.editorTarget.audioVehicleStart = EditorGUILayout.ObjectField("Start", this.editorTarget.audioVehicleStart, typeof (WbVehicleAudioClip), true) as WbVehicleAudioClip;
        this.editorTarget.audioVehicleStop = EditorGUILayout.ObjectField("Stop", this.editorTarget.audioVehicleStop, typeof (WbVehicleAudioClip), true) as WbVehicleAudioClip;
        this.editorTarget.audioReleaseAir = EditorGUILayout.ObjectField("Realease Air", this.editorTarget.audioReleaseAir, typeof (WbVehicleAudioClip), true) as WbVehicleAudioClip;
        this.editorTarget.audioGearShift = EditorGUILayout.ObjectField("Gearshift", this.editorTarget.audioGearShift, typeof (WbVehicleAudioClip), true) as WbVehicleAudioClip;
        this.editorTarget.audioHorn = EditorGUILayout.ObjectField("Horn", this.editorTarget.audioHorn, typeof (WbVehicleAudioClip), true) as WbVehicleAudioClip;
        this.editorTarget.audioBrake = EditorGUILayout.ObjectField("Brake", this.editorTarget.audioBrake, typeof (WbVehicleAudioSource), true) as WbVehicleAudioSource;
        this.editorTarget.audioReverseGearBeep = EditorGUILayout.ObjectField("Reverse Beep", this.editorTarget.audioReverseGearBeep, typeof (WbVehicleAudioSource), true) as WbVehicleAudioSource;
        this.editorTarget.audioVehicleSkid = EditorGUILayout.ObjectField("Skid", this.editorTarget.audioVehicleSkid, typeof (WbVehicleAudioSource), true) as WbVehicleAudioSource;
        this.editorTarget.audioSurfaceOffroad = EditorGUILayout.ObjectField("Offroad", this.editorTarget.audioSurfaceOffroad, typeof (WbVehicleAudioSource), true) as WbVehicleAudioSource;
        this.editorTarget.audioBodyImpact = EditorGUILayout.ObjectField("Body Impact", this.editorTarget.audioBodyImpact, typeof (WbVehicleAudioClip), true) as WbVehicleAudioClip;
      }
    }
    using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
    {
      WbVehicleSoundEditor.foldoutRpm = WbEditorGUI.Foldout(WbVehicleSoundEditor.foldoutRpm, "RPM");
      if (WbVehicleSoundEditor.foldoutRpm)
      {
        // Update must run before FindProperty so that the loop reads the current array size and
        // element values.
        this.serializedObject.Update();
        // The string must match the serialized field name. FindProperty returns null for an
        // unknown name, and the arraySize read below would then throw.
        SerializedProperty soundsProperty = this.serializedObject.FindProperty("vehicleRPMSounds");
        // With an empty list the loop is skipped, and only the '+' row is drawn.
        if (soundsProperty.arraySize > 0)
        {
          for (int index = 0; index < soundsProperty.arraySize; ++index)
          {
            EditorGUILayout.BeginHorizontal();
            // An empty label fills the start of the row ahead of the '-' button.
            EditorGUILayout.LabelField(string.Empty);
            // Removing an element applies the change, closes the row and returns at once. This
            // skips the rest of the inspector for this frame, and it keeps the loop from reading
            // indices that have shifted.
            if (WbEditorGUI.ButtonUnexpanded("-", EditorStyles.miniButton))
            {
              soundsProperty.DeleteArrayElementAtIndex(index);
              this.serializedObject.ApplyModifiedProperties();
              EditorGUILayout.EndHorizontal();
              return;
            }
            EditorGUILayout.EndHorizontal();
            // Indentation is raised for the element's controls and lowered again at the end of
            // each pass. Each iteration therefore leaves indentLevel as it found it.
            ++EditorGUI.indentLevel;
            SerializedProperty element = soundsProperty.GetArrayElementAtIndex(index);
            // minRPM and maxRPM are copied into locals because a property's floatValue cannot be
            // passed by ref. The slider edits the locals over 1 to 10000, and they are then
            // written back into the element. For example, a stored 900 and 2500 stay 900 and 2500
            // unless the handles move.
            float minValue = element.FindPropertyRelative("minRPM").floatValue;
            float maxValue = element.FindPropertyRelative("maxRPM").floatValue;
            WbEditorGUI.MinMaxSlider("Min - Max", ref minValue, ref maxValue, "Min", "Max", 1f, 10000f);
            element.FindPropertyRelative("minRPM").floatValue = minValue;
            element.FindPropertyRelative("maxRPM").floatValue = maxValue;
            // PropertyField draws audioLoop with Unity's default drawer for its type.
            EditorGUILayout.PropertyField(element.FindPropertyRelative("audioLoop"));
            WbEditorSplitter.Splitter(WbEditorGUIColors.darkGrey, 1f);
            --EditorGUI.indentLevel;
          }
        }
        EditorGUILayout.BeginHorizontal();
        EditorGUILayout.LabelField(string.Empty);
        if (WbEditorGUI.ButtonUnexpanded("+", EditorStyles.miniButton))
        {
          // Growing arraySize by one appends an element at the end, and the change is applied
          // right away.
          ++soundsProperty.arraySize;
          this.serializedObject.ApplyModifiedProperties();
        }
        EditorGUILayout.EndHorizontal();
        // Writes the slider and audioLoop edits made in the loop back to the component.
        this.serializedObject.ApplyModifiedProperties();
      }
    }
    using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
    {
      WbVehicleSoundEditor.foldoutTransmission = WbEditorGUI.Foldout(WbVehicleSoundEditor.foldoutTransmission, "Transmission");
      if (WbVehicleSoundEditor.foldoutTransmission)
      {
        // Follows the same pattern as the RPM box, on vehicleTransmissionSounds. Its elements are
        // also read through minRPM and maxRPM over 1 to 10000.
        this.serializedObject.Update();
        SerializedProperty soundsProperty = this.serializedObject.FindProperty("vehicleTransmissionSounds");
        if (soundsProperty.arraySize > 0)
        {
          for (int index = 0; index < soundsProperty.arraySize; ++index)
          {
            EditorGUILayout.BeginHorizontal();
            EditorGUILayout.LabelField(string.Empty);
            // As in the RPM box, deleting returns at once, so the Velocity box is not drawn in
            // that frame.
            if (WbEditorGUI.ButtonUnexpanded("-", EditorStyles.miniButton))
            {
              soundsProperty.DeleteArrayElementAtIndex(index);
              this.serializedObject.ApplyModifiedProperties();
              EditorGUILayout.EndHorizontal();
              return;
            }
            EditorGUILayout.EndHorizontal();
            ++EditorGUI.indentLevel;
            SerializedProperty element = soundsProperty.GetArrayElementAtIndex(index);
            float minValue = element.FindPropertyRelative("minRPM").floatValue;
            float maxValue = element.FindPropertyRelative("maxRPM").floatValue;
            WbEditorGUI.MinMaxSlider("Min - Max", ref minValue, ref maxValue, "Min", "Max", 1f, 10000f);
            element.FindPropertyRelative("minRPM").floatValue = minValue;
            element.FindPropertyRelative("maxRPM").floatValue = maxValue;
            EditorGUILayout.PropertyField(element.FindPropertyRelative("audioLoop"));
            WbEditorSplitter.Splitter(WbEditorGUIColors.darkGrey, 1f);
            --EditorGUI.indentLevel;
          }
        }
        EditorGUILayout.BeginHorizontal();
        EditorGUILayout.LabelField(string.Empty);
        if (WbEditorGUI.ButtonUnexpanded("+", EditorStyles.miniButton))
        {
          ++soundsProperty.arraySize;
          this.serializedObject.ApplyModifiedProperties();
        }
        EditorGUILayout.EndHorizontal();
        // Writes back the Transmission list edits made this frame.
        this.serializedObject.ApplyModifiedProperties();
      }
    }
    using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
    {
      WbVehicleSoundEditor.foldoutVelocity = WbEditorGUI.Foldout(WbVehicleSoundEditor.foldoutVelocity, "Velocity");
      if (WbVehicleSoundEditor.foldoutVelocity)
      {
        // Follows the same pattern again, on vehicleVelocitySounds, with minVelocity and
        // maxVelocity over the narrower range of 1 to 200.
        this.serializedObject.Update();
        SerializedProperty soundsProperty = this.serializedObject.FindProperty("vehicleVelocitySounds");
        if (soundsProperty.arraySize > 0)
        {
          for (int index = 0; index < soundsProperty.arraySize; ++index)
          {
            EditorGUILayout.BeginHorizontal();
            EditorGUILayout.LabelField(string.Empty);
            if (WbEditorGUI.ButtonUnexpanded("-", EditorStyles.miniButton))
            {
              soundsProperty.DeleteArrayElementAtIndex(index);
              this.serializedObject.ApplyModifiedProperties();
              EditorGUILayout.EndHorizontal();
              // This is the last box, so the early return skips only the remaining rows and the
              // '+' button for this frame.
              return;
            }
            EditorGUILayout.EndHorizontal();
            ++EditorGUI.indentLevel;
            SerializedProperty element = soundsProperty.GetArrayElementAtIndex(index);
            float minValue = element.FindPropertyRelative("minVelocity").floatValue;
            float maxValue = element.FindPropertyRelative("maxVelocity").floatValue;
            WbEditorGUI.MinMaxSlider("Min - Max", ref minValue, ref maxValue, "Min", "Max", 1f, 200f);
            element.FindPropertyRelative("minVelocity").floatValue = minValue;
            element.FindPropertyRelative("maxVelocity").floatValue = maxValue;
            EditorGUILayout.PropertyField(element.FindPropertyRelative("audioLoop"));
            WbEditorSplitter.Splitter(WbEditorGUIColors.darkGrey, 1f);
            --EditorGUI.indentLevel;
          }
        }
        EditorGUILayout.BeginHorizontal();
        EditorGUILayout.LabelField(string.Empty);
        if (WbEditorGUI.ButtonUnexpanded("+", EditorStyles.miniButton))
        {
          ++soundsProperty.arraySize;
          this.serializedObject.ApplyModifiedProperties();
        }
        EditorGUILayout.EndHorizontal();
        this.serializedObject.ApplyModifiedProperties();
      }
    }
  }

  /// <summary>
  /// Space adds the standard layout spacing, and Splitter draws a yellow WbEditorSplitter line.
  /// </summary>
  private void Space()
  {
    EditorGUILayout.Space();
  }

  private void Splitter()
  {
    WbEditorSplitter.Splitter(WbEditorGUIColors.yellow, 1f);
  }
}
