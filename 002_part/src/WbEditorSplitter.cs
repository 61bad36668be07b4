using UnityEngine;

/// <summary>
/// Draws a thin coloured line across the inspector to split its sections.
/// </summary>
public static class WbEditorSplitter
{
    public static void Splitter()
    {
        Splitter(WbEditorGUIColors.darkGrey, 1f);
    }

    public static void Splitter(Color color, float thickness = 1f)
    {
        Color defaultColor = GUI.color;
        GUI.color = color;
        GUILayout.Box(string.Empty, GUILayout.ExpandWidth(true), GUILayout.Height(thickness));
        GUI.color = defaultColor;
    }

    public static void Splitter(Rect position, Color color)
    {
        Color defaultColor = GUI.color;
        GUI.color = color;
        GUI.Box(position, string.Empty);
        GUI.color = defaultColor;
    }
}
