using System;
using UnityEngine;

/// <summary>
/// Lays out its contents vertically in the given style until disposed: use it in a using block.
/// </summary>
public class WbEditorGUIVerticalBlock : IDisposable
{
    public WbEditorGUIVerticalBlock(GUIStyle style, params GUILayoutOption[] options)
    {
        GUILayout.BeginVertical(style, options);
    }

    public void Dispose()
    {
        GUILayout.EndVertical();
    }
}
