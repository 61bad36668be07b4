using System;
using UnityEngine;

/// <summary>
/// Lays out its contents horizontally, in the given style if any, until disposed: use it in a
/// using block.
/// </summary>
public class WbEditorGUIHorizontalBlock : IDisposable
{
    public WbEditorGUIHorizontalBlock(params GUILayoutOption[] options) : this(GUIStyle.none, options) { }

    public WbEditorGUIHorizontalBlock(GUIStyle style, params GUILayoutOption[] options)
    {
        GUILayout.BeginHorizontal(style, options);
    }

    public void Dispose()
    {
        GUILayout.EndHorizontal();
    }
}
