/*
 * Draws a custom inspector for WbVehicleInput in three collapsible boxes: General, Inertia and
 * Steering. After the shared settings from BaseEditorSettings, each control reads a field from the
 * target and assigns the edited value straight back to the component, not through
 * serializedObject. Dependent fields appear only while the switch they depend on is on. Hiding
 * them leaves their stored values unchanged.
 */
using UnityEditor;
using UnityEngine;

[CustomEditor(typeof (WbVehicleInput), true)]
public class WbVehicleInputEditor : WbVehicleComponentBaseEditor
{
  /// <summary>
  /// The foldout flags are static, so every open inspector of this type shares one expanded or
  /// collapsed state per section.
  /// </summary>
  private static bool foldoutGeneral = false;
  private static bool foldoutInertia = false;
  private static bool foldoutSteering = false;
  public static bool showDefaultInspector = false;
  public WbVehicleInput editorTarget;
  private GameObject goTarget;

  public override void OnInspectorGUI()
  {
    // The target is cast once and cached on first draw. Because the attribute passes true, the
    // editor also covers subclasses, and the cast accepts them.
    if (this.editorTarget == null)
      this.editorTarget = (WbVehicleInput) this.target;
    if (this.goTarget == null)
      this.goTarget = this.editorTarget.gameObject;
    this.Space();
    this.BaseEditorSettings(this.editorTarget, false);
    using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
    {
      WbVehicleInputEditor.foldoutGeneral = WbEditorGUI.Foldout(WbVehicleInputEditor.foldoutGeneral, "General");
      if (WbVehicleInputEditor.foldoutGeneral)
      {
        this.editorTarget.reverseRequiresStop = WbEditorGUI.OnOffSwitch("Reverse requires stop", this.editorTarget.reverseRequiresStop, true);
        this.editorTarget.steeringDecreaseMinSpeed = EditorGUILayout.FloatField("Steering Min Speed", this.editorTarget.steeringDecreaseMinSpeed);
        this.editorTarget.steeringDecreaseMaxSpeed = EditorGUILayout.FloatField("Steering Max Speed", this.editorTarget.steeringDecreaseMaxSpeed);
      }
    }
    using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
    {
      WbVehicleInputEditor.foldoutInertia = WbEditorGUI.Foldout(WbVehicleInputEditor.foldoutInertia, "Inertia");
      if (WbVehicleInputEditor.foldoutInertia)
      {
        this.editorTarget.inertiaEnabled = WbEditorGUI.OnOffSwitch("Inertia", this.editorTarget.inertiaEnabled, true);
        // The two factor fields are drawn only while inertia is on. The influence factor also
        // needs the speed switch to be on.
        if (this.editorTarget.inertiaEnabled)
        {
          this.editorTarget.inertiaFactor = EditorGUILayout.FloatField("Inertiafactor", this.editorTarget.inertiaFactor);
          this.editorTarget.inertiaAutoCorrectfactor = EditorGUILayout.FloatField("Inertia autocorrect", this.editorTarget.inertiaAutoCorrectfactor);
          this.editorTarget.inertiaIncreaseBySpeed = WbEditorGUI.OnOffSwitch("Inertia influenced by speed", this.editorTarget.inertiaIncreaseBySpeed, true);
          if (this.editorTarget.inertiaIncreaseBySpeed)
            this.editorTarget.inertiaIncreaseFactor = EditorGUILayout.FloatField("Inertia influence factor", this.editorTarget.inertiaIncreaseFactor);
        }
      }
    }
    using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
    {
      WbVehicleInputEditor.foldoutSteering = WbEditorGUI.Foldout(WbVehicleInputEditor.foldoutSteering, "Steering");
      // Returning here ends the method early, but the using statement still disposes the block.
      // Since this is the last section, no other controls are skipped.
      if (!WbVehicleInputEditor.foldoutSteering)
        return;
      this.editorTarget.steeringDecreaseBySpeed = WbEditorGUI.OnOffSwitch("Steering influenced by speed", this.editorTarget.steeringDecreaseBySpeed, true);
      if (!this.editorTarget.steeringDecreaseBySpeed)
        return;
      this.editorTarget.steeringDecreaseFactor = EditorGUILayout.FloatField("Steering influence factor", this.editorTarget.steeringDecreaseFactor);
    }
  }

  /// <summary>
  /// These are thin wrappers over layout spacing and a yellow WbEditorSplitter line. SpaceSplitter
  /// and SplitterSpace differ only in which of the two comes first.
  /// </summary>
  private void Space()
  {
    EditorGUILayout.Space();
  }

  private void Splitter()
  {
    WbEditorSplitter.Splitter(WbEditorGUIColors.yellow, 1f);
  }

  private void SpaceSplitter()
  {
    EditorGUILayout.Space();
    WbEditorSplitter.Splitter(WbEditorGUIColors.yellow, 1f);
  }

  private void SplitterSpace()
  {
    WbEditorSplitter.Splitter(WbEditorGUIColors.yellow, 1f);
    EditorGUILayout.Space();
  }
}
