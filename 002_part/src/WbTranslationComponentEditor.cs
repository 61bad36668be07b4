/*
 * Inspector for translation components that reuses the movement component inspector and, when
 * several objects are selected, adds a splitter and Unity's default inspector below it.
 */
using UnityEngine;
using UnityEditor;

/// <summary>
/// Editor for WbTranslationComponent.cs
/// </summary>
[CanEditMultipleObjects]
[CustomEditor(typeof(WbTranslationComponent))]
public class WbTranslationComponentEditor : WbMovementComponentEditor {

    public WbTranslationComponentEditor()
        : base() { }

    public override void Awake()
    {
        editorTarget = (WbTranslationComponent)target;
    }

    public override void OnInspectorGUI()
    {
        base.OnInspectorGUI();

        // Counts every selected object, of any type.
        if (Selection.objects.Length > 1)
        {
            WbEditorSplitter.Splitter(WbEditorGUIColors.darkGrey);
            DrawDefaultInspector();
        }
    }
}
