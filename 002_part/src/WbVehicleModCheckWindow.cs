using UnityEngine;
using UnityEditor;

/// <summary>
/// Lists the errors of the last mod check (WbModExporterEditor.errors), each with its object;
/// pressing an error selects its object, or the vehicle when the error names none.
/// </summary>
public class WbVehicleModCheckWindow : EditorWindow
{
    private WbVehicle vehicle;
    private Vector2 scrollPos = Vector2.zero;

    public static void Open(WbVehicle vehicle)
    {
        WbVehicleModCheckWindow window = (WbVehicleModCheckWindow)EditorWindow.GetWindow(typeof(WbVehicleModCheckWindow));
        window.vehicle = vehicle;
    }

    public void OnGUI()
    {
        EditorGUILayout.LabelField("Mod Check: " + (vehicle != null ? vehicle.name : "None"));
        if (WbModExporterEditor.errors.Count == 0)
        {
            EditorGUILayout.HelpBox("No errors found.", MessageType.Info);
            return;
        }

        scrollPos = EditorGUILayout.BeginScrollView(scrollPos);
        for (int i = 0; i < WbModExporterEditor.errors.Count; i++)
        {
            GameObject go = i < WbModExporterEditor.errorGameObjects.Count ? WbModExporterEditor.errorGameObjects[i] : null;
            if (GUILayout.Button(WbModExporterEditor.errors[i] + (go != null ? " (" + go.name + ")" : string.Empty)))
            {
                Selection.activeGameObject = go != null ? go : vehicle != null ? vehicle.gameObject : null;
            }
        }
        EditorGUILayout.EndScrollView();
    }
}
