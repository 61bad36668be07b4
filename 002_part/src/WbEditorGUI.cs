using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEditor;
using Object = UnityEngine.Object;

/// <summary>
/// Labelled editor controls shared by the inspectors; each one draws one EditorGUILayout or
/// GUILayout control with the given label and returns the edited value.
/// </summary>
public static class WbEditorGUI
{
    public static bool Foldout(bool foldout, string label)
    {
        return EditorGUILayout.Foldout(foldout, label);
    }

    public static bool OnOffSwitch(string label, bool value, bool expandWidth = false)
    {
        return EditorGUILayout.Toggle(label, value, GUILayout.ExpandWidth(expandWidth));
    }

    public static float FloatField(string label, float value)
    {
        return EditorGUILayout.FloatField(label, value);
    }

    public static int IntField(string label, int value)
    {
        return EditorGUILayout.IntField(label, value);
    }

    public static float Slider(string label, float value, float leftValue, float rightValue)
    {
        return EditorGUILayout.Slider(label, value, leftValue, rightValue);
    }

    public static int IntSlider(string label, int value, int leftValue, int rightValue)
    {
        return EditorGUILayout.IntSlider(label, value, leftValue, rightValue);
    }

    public static string TextField(string label, string text)
    {
        return EditorGUILayout.TextField(label, text);
    }

    public static Object ObjectField(string label, Object obj, Type objType, bool allowSceneObjects)
    {
        return EditorGUILayout.ObjectField(label, obj, objType, allowSceneObjects);
    }

    public static T ObjectField<T>(string label, T obj, bool allowSceneObjects = true) where T : Object
    {
        return EditorGUILayout.ObjectField(label, obj, typeof(T), allowSceneObjects) as T;
    }

    public static Transform TransformField(string label, Transform transform, bool allowSceneObjects = true)
    {
        return ObjectField<Transform>(label, transform, allowSceneObjects);
    }

    /// <summary>
    /// Offers the enum's names less the hidden ones (the current value stays listed); the label
    /// comes from content when given, the display names replace the offered names when given.
    /// </summary>
    public static Enum EnumPopup(string label, Enum selected, GUIContent content, string tooltip, string[] displayNames, params string[] hiddenNames)
    {
        List<string> names = new List<string>();
        foreach (string name in Enum.GetNames(selected.GetType()))
        {
            if (Array.IndexOf(hiddenNames, name) < 0 || name == selected.ToString())
            {
                names.Add(name);
            }
        }
        int index = EditorGUILayout.Popup(content != null ? content.text : label, names.IndexOf(selected.ToString()), displayNames ?? names.ToArray());
        return index >= 0 && index < names.Count ? (Enum)Enum.Parse(selected.GetType(), names[index]) : selected;
    }

    public static T EnumPopup<T>(string label, T selected) where T : struct, Enum
    {
        return (T)(object)EditorGUILayout.EnumPopup(label, selected);
    }

    /// <summary>
    /// Two fields, "label minLabel" and "label maxLabel", kept within the limits with min not above max.
    /// </summary>
    public static void MinMaxSlider(string label, ref float minValue, ref float maxValue, string minLabel, string maxLabel, float minLimit, float maxLimit)
    {
        minValue = Mathf.Clamp(EditorGUILayout.FloatField(label + " " + minLabel, minValue), minLimit, maxLimit);
        maxValue = Mathf.Clamp(EditorGUILayout.FloatField(label + " " + maxLabel, maxValue), minValue, maxLimit);
    }

    public static void BoldPrefixLabelField(string label)
    {
        GUILayout.Label(label, new GUIStyle(GUI.skin.label) { fontStyle = FontStyle.Bold });
    }

    public static bool ButtonUnexpanded(string text, GUIStyle style = null)
    {
        return GUILayout.Button(text, style ?? GUI.skin.button, GUILayout.ExpandWidth(false));
    }

    public static void BeginFrameBox(string label, GUIStyle style = null)
    {
        GUILayout.BeginVertical(style ?? GUI.skin.box, GUILayout.ExpandWidth(true));
        BoldPrefixLabelField(label);
    }

    public static void EndFrameBox(bool includeSpace = false)
    {
        GUILayout.EndVertical();
        if (includeSpace)
        {
            EditorGUILayout.Space();
        }
    }

    /// <summary>
    /// Draws the property with its children through the serialized object and applies the edits.
    /// </summary>
    public static void ArrayList(SerializedObject serializedObject, string propertyName, bool includeChildren)
    {
        serializedObject.Update();
        EditorGUILayout.PropertyField(serializedObject.FindProperty(propertyName), includeChildren);
        serializedObject.ApplyModifiedProperties();
    }

    public static void HelpIcon(Event e, string helpText)
    {
        GUILayout.Label(new GUIContent("(?) " + helpText, helpText));
    }
}
