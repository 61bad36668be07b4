/*
 * Draws the WbVehicleTrigger inspector as one box: a button that looks up the owning vehicle and
 * trailer, and two object fields that show and edit those references. It derives from Editor
 * directly, so no base settings are drawn.
 */
using UnityEditor;
using UnityEngine;

[CustomEditor(typeof (WbVehicleTrigger), true)]
public class WbVehicleTriggerEditor : Editor
{
  public static bool showDefaultInspector = false;
  public WbVehicleTrigger editorTarget;
  private GameObject goTarget;

  public override void OnInspectorGUI()
  {
    if (this.editorTarget == null)
      this.editorTarget = (WbVehicleTrigger) this.target;
    if (this.goTarget == null)
      this.goTarget = this.editorTarget.gameObject;
    using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
    {
      if (GUILayout.Button("Find Vehicle/Trailer"))
      {
        // GetComponentInParent searches this object and its ancestors and returns null when none
        // matches. Pressing the button can therefore clear a reference that was set by hand.
        this.editorTarget.vehicle = this.editorTarget.GetComponentInParent<WbVehicle>();
        this.editorTarget.trailer = this.editorTarget.GetComponentInParent<WbTrailer>();
      }
      this.editorTarget.vehicle = EditorGUILayout.ObjectField("Vehicle", this.editorTarget.vehicle, typeof (WbVehicle), true) as WbVehicle;
      this.editorTarget.trailer = EditorGUILayout.ObjectField("Trailer", this.editorTarget.trailer, typeof (WbTrailer), true) as WbTrailer;
    }
  }
}
