/*
 * Draws the WbVehicleInterior inspector. After the shared base settings comes one collapsible
 * General box with two object fields: the dynamic elements root GameObject and the WbRearMirrors
 * reference. Both are written directly onto the component.
 */
using UnityEditor;
using UnityEngine;

[CustomEditor(typeof (WbVehicleInterior), true)]
public class WbVehicleInteriorEditor : WbVehicleComponentBaseEditor
{
  private static bool foldoutGeneral = false;
  public static bool showDefaultInspector = false;
  public WbVehicleInterior editorTarget;
  private GameObject goTarget;

  public override void OnInspectorGUI()
  {
    if (this.editorTarget == null)
      this.editorTarget = (WbVehicleInterior) this.target;
    if (this.goTarget == null)
      this.goTarget = this.editorTarget.gameObject;
    this.Space();
    this.BaseEditorSettings(this.editorTarget, false);
    using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
    {
      WbVehicleInteriorEditor.foldoutGeneral = WbEditorGUI.Foldout(WbVehicleInteriorEditor.foldoutGeneral, "General");
      // When the box is collapsed, the method returns inside the using block, which still disposes
      // it. As this is the last section, no other controls are lost.
      if (!WbVehicleInteriorEditor.foldoutGeneral)
        return;
      // The true argument allows scene objects. A cleared field returns null, and the 'as' cast
      // passes that null through unchanged.
      this.editorTarget.dynamicElementsGroup = EditorGUILayout.ObjectField("Dynamic Elements Root", this.editorTarget.dynamicElementsGroup, typeof (GameObject), true) as GameObject;
      this.editorTarget.rearMirrorGroup = EditorGUILayout.ObjectField("Rear Mirror Root", this.editorTarget.rearMirrorGroup, typeof (WbRearMirrors), true) as WbRearMirrors;
    }
  }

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
