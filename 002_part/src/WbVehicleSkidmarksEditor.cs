/*
 * Draws the WbVehicleSkidmarks inspector. After the shared base settings, a collapsible General
 * box edits the on/off switch, the mark material and the mark limit, and assigns each result
 * straight back to the component.
 */
using UnityEditor;
using UnityEngine;

[CustomEditor(typeof (WbVehicleSkidmarks), true)]
public class WbVehicleSkidmarksEditor : WbVehicleComponentBaseEditor
{
  private static bool foldoutGeneral = false;
  public static bool showDefaultInspector = false;
  public WbVehicleSkidmarks editorTarget;
  private GameObject goTarget;

  public override void OnInspectorGUI()
  {
    if (this.editorTarget == null)
      this.editorTarget = (WbVehicleSkidmarks) this.target;
    if (this.goTarget == null)
      this.goTarget = this.editorTarget.gameObject;
    this.Space();
    this.BaseEditorSettings(this.editorTarget, false);
    using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
    {
      WbVehicleSkidmarksEditor.foldoutGeneral = WbEditorGUI.Foldout(WbVehicleSkidmarksEditor.foldoutGeneral, "General");
      // Collapsing the box returns early, and the using block is still disposed.
      if (!WbVehicleSkidmarksEditor.foldoutGeneral)
        return;
      this.editorTarget.skidmarksEnabled = WbEditorGUI.OnOffSwitch("Active", this.editorTarget.skidmarksEnabled, true);
      this.editorTarget.skidmarkMaterial = EditorGUILayout.ObjectField("Material", this.editorTarget.skidmarkMaterial, typeof (Material), true) as Material;
      // IntSlider limits edits of maxMarks to the range 128 to 2048.
      this.editorTarget.maxMarks = EditorGUILayout.IntSlider("Max Skidmarkcount", this.editorTarget.maxMarks, 128, 2048);
    }
  }

  private void Space()
  {
    EditorGUILayout.Space();
  }
}
