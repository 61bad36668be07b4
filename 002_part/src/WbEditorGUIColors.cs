using UnityEngine;

/// <summary>
/// The tints the inspectors use for splitters, boxes and handles.
/// </summary>
public static class WbEditorGUIColors
{
    public static Color yellow = new Color(1f, 0.8f, 0.2f);
    public static Color darkGrey = new Color(0.3f, 0.3f, 0.3f);
    public static Color orange = new Color(1f, 0.5f, 0f);
    public static Color blue = new Color(0.2f, 0.5f, 1f);
    public static Color darcBlue = new Color(0.1f, 0.2f, 0.5f);
}
