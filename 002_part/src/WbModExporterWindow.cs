/*
 * Editor window for publishing an exported package. open fills its fields and brings it up. OnGUI
 * redraws the form on every GUI pass, calls SteamWorkshop.upload when the button is clicked and
 * keeps the returned item ID so later passes show it.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEditor;

/// <summary>
/// Publishes an exported package to the Steam Workshop: shows the package, takes a title and a
/// description, and uploads on the button.
/// </summary>
public class WbModExporterWindow : EditorWindow
{
    private string packagePath;
    private WbModExporterWindowModType modType;
    private string vehicleID;
    private string itemTitle = string.Empty;
    private string itemDescription = string.Empty;
    /// <summary>
    /// Zero means nothing has been published from this window; only a successful upload sets it.
    /// </summary>
    private ulong publishedID;

    /// <summary>
    /// An empty title starts as the vehicle ID.
    /// </summary>
    public static void open(string packagePath, WbModExporterWindowModType modType, string title, string vehicleID)
    {
        // GetWindow hands back an already open window of this type, so a second open overwrites
        // its fields; itemDescription is not reset and carries over.
        WbModExporterWindow window = (WbModExporterWindow)EditorWindow.GetWindow(typeof(WbModExporterWindow));
        window.packagePath = packagePath;
        window.modType = modType;
        window.vehicleID = vehicleID;
        window.itemTitle = string.IsNullOrEmpty(title) ? vehicleID : title;
        window.publishedID = 0;
    }

    public void OnGUI()
    {
        EditorGUILayout.LabelField("Package: " + packagePath);
        EditorGUILayout.LabelField(modType + " ID: " + vehicleID);
        itemTitle = EditorGUILayout.TextField("Title", itemTitle);
        itemDescription = EditorGUILayout.TextField("Description", itemDescription);

        if (GUILayout.Button("Upload to Steam Workshop"))
        {
            try
            {
                // If upload throws, the failure dialog shows its message and publishedID keeps its
                // earlier value.
                publishedID = SteamWorkshop.upload(packagePath, itemTitle, itemDescription);
                EditorUtility.DisplayDialog("Upload finished!", "Published to the Steam Workshop as item " + publishedID + ".", "Ok");
            }
            catch (Exception e)
            {
                EditorUtility.DisplayDialog("Upload failed!", "Error while uploading: " + e.Message, "Ok");
            }
        }
        if (publishedID != 0)
        {
            EditorGUILayout.LabelField("Workshop item: " + publishedID);
        }
    }
}
