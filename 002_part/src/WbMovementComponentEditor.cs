/*
 * Custom inspector, also used for subclasses, for WbMovementComponent. Awake caches the target,
 * and OnEnable fills its joint from a ConfigurableJoint on the same object when none is set. Each
 * draw applies the base settings, then a help image for the rotation and translation types while
 * showHelp is on, and blocked-input warnings in play mode. It ends with the Physics and Debug
 * foldout headers and the default inspector. The Physics foldout state also switches on the
 * scene-view handle for the joint anchor.
 */
using UnityEditor;
using UnityEngine;
using System;
using Object = UnityEngine.Object;

#region Using
#endregion

[CanEditMultipleObjects]
[CustomEditor(typeof(WbMovementComponent), true)]
public class WbMovementComponentEditor : WbVehicleComponentBaseEditor
{
    private enum AxisSelection
    {
        X = 0,
        Y = 1,
        Z = 2
    }
    
    public WbMovementComponent editorTarget;
    private   bool setToTop = false;

	/// <summary>
	/// A 1x1 texture made with each inspector, filled red by setupGUIStyle and destroyed in
	/// OnDestroy.
	/// </summary>
	Texture2D blockedBoxTexture = new Texture2D(1, 1);
	GUIStyle blockedBox;
	GUIStyle redLabelText;
	GUIStyle greenLabelText;
    #region Foldouts
    /// <summary>
    /// Static, so the foldout and help states are shared by every inspector of this type.
    /// </summary>
    public       static bool collisionFoldout        = false;
    public       static bool physicsFoldout          = false;
    public       static bool inputFoldout            = false;
    public       static bool movementFoldout         = false;
    public       static bool audioFoldout            = false;
    public       static bool stabilizerFoldout       = false;
    public       static bool advancedFoldout         = false;
    public       static bool debugFoldout            = false;
    #endregion

    public       static bool showHelp = true;
    public       static bool showSettings = false;
    public       static bool showRigidodyAndJoint = false;
    public       static bool defaultInspector = false;

    public virtual void Awake()
    {
        editorTarget = (WbMovementComponent)target;
    }


    public void OnEnable()
    {
        // Runs after Awake, so editorTarget is set; a joint that is already assigned is left as it
        // is.
        if (editorTarget.joint == null)
        {
            editorTarget.joint = editorTarget.GetComponent<ConfigurableJoint>();
        }
    }
	
    /// <summary>
    /// The base settings, the input help while showHelp is on, the blocked inputs in play mode, the
    /// Physics and Debug foldouts, then the component's fields.
    /// </summary>
    public override void OnInspectorGUI()
    {
        BaseEditorSettings(editorTarget);
        if (showHelp)
        {
            displayInputHelp();
        }
        if (Application.isPlaying)
        {
            drawInputBlocked();
        }
        physicsFoldout = WbEditorGUI.Foldout(physicsFoldout, "Physics");
        debugFoldout = WbEditorGUI.Foldout(debugFoldout, "Debug");
        DrawDefaultInspector();
    }

	/// <summary>
	/// GUI.skin is only usable inside GUI code, so this has to be called from a draw.
	/// </summary>
	public void setupGUIStyle()
	{
		blockedBox = new GUIStyle (GUI.skin.box);
		// Apply uploads the red pixel to the texture.
		blockedBoxTexture.SetPixel(0, 0, Color.red);
		blockedBoxTexture.Apply();
		blockedBox.normal.background = blockedBoxTexture;
		blockedBox.normal.textColor = Color.white;
		blockedBox.overflow = new RectOffset (0, 0, 0, 0);
		blockedBox.fontSize = 12;
		
		
	}
	/// <summary>
	/// A red bold and a plain green label style, copied from the current label skin.
	/// </summary>
	private void setupLabelColors()
	{
		redLabelText = new GUIStyle (GUI.skin.label);
		redLabelText.normal.textColor = Color.red;
		redLabelText.fontStyle = FontStyle.Bold;
		
		greenLabelText = new GUIStyle (GUI.skin.label);
		greenLabelText.normal.textColor = Color.green;
	}
    /// <summary>
    /// While the physics foldout is open the anchor of the joint, if there is one, gets a position
    /// handle; the anchor is kept as a world offset from the object, without rotation or scale.
    /// </summary>
    public void OnSceneGUI()
    {
        if (physicsFoldout && editorTarget.joint != null)
        {
            WbDebugDraw.Sphere(editorTarget.transform.position + editorTarget.joint.anchor, 0.1f, WbEditorGUIColors.orange);
            // The handle returns a world position and the object's position is taken off: with the
            // object at (1,0,0) and the handle dragged to (1,2,0), the anchor becomes (0,2,0).
            editorTarget.joint.anchor = (Handles.PositionHandle(editorTarget.transform.position + editorTarget.joint.anchor, Quaternion.identity)) - editorTarget.transform.position;
        }



    }

	/// <summary>
	/// The blocked-box texture belongs to this inspector and goes with it.
	/// </summary>
	public void OnDestroy()
	{
		DestroyImmediate(blockedBoxTexture);
	}

	public void drawInputBlocked()
	{
		// A side counts as blocked when its flag is set or isInputBlocked reports its button name;
		// each blocked side gets a label between two red 2-pixel splitters.
		if (editorTarget.leftInputBlocked || editorTarget.isInputBlocked (editorTarget.buttonLeftName)) {
			WbEditorSplitter.Splitter(Color.red,2f);
			EditorGUILayout.LabelField("Left Input Blocked");
			WbEditorSplitter.Splitter(Color.red,2f);
		}
		
		if (editorTarget.rightInputBlocked || editorTarget.isInputBlocked (editorTarget.buttonRightName)) {
			WbEditorSplitter.Splitter(Color.red,2f);
			EditorGUILayout.LabelField("Right Input Blocked");
			WbEditorSplitter.Splitter(Color.red,2f);
		}
	}

	public string getAltKey (string key)
	{
		// Maps a keyboard key name to the gamepad input name paired with it: "W" gives
		// "LeftStickUp1"; an unknown key such as "X" gives an empty string.
		switch (key) {
		
		case "A":
			return "LeftStickLeft1";
		case "D":
			return "LeftStickRight1";
		case "W":
			return "LeftStickUp1";
		case "S":
			return "LeftStickDown1";
			
		case "RightArrow":
			return "RightStickRight1";
		case "LeftArrow":
			return "RightStickLeft1";
		case "UpArrow":
			return "RightStickUp1";
		case "DownArrow":
			return "RightStickDown1";
			
		case "Q":
			return "DPadUp1";
		case "E":
			return "DPadDown1";
		}
		return string.Empty;
	}
	
    //needs different help so we know what input is used for which axis etc eg. RotationComponent vs TranslationComponent
    public void displayInputHelp()
    {
        // The exact-type test means a subclass of either type shows no help; a missing image also
        // shows none.
        if (editorTarget.GetType() == typeof(WbRotationComponent))
        {
            Texture texture = AssetDatabase.LoadAssetAtPath("Assets/Editor/WbEditorTools/Resources/MovementComponent/RotationAxis.png", typeof(Texture)) as Texture; 
            if(texture != null)
            {
                EditorGUILayout.HelpBox("The right input always turns the Object clockwise around the selected axis. So look from above on the selected axis to find out in wich direction it would turn.", MessageType.Info);
                Rect r = EditorGUILayout.BeginVertical ();
                EditorGUI.DrawPreviewTexture(r, texture, null, ScaleMode.ScaleToFit);
                // A space of the image's pixel height gives the vertical group its height, which
                // is the rect the preview is scaled into.
                GUILayout.Space(texture.height);
                EditorGUILayout.EndVertical();
            } 
        } 
        else if (editorTarget.GetType() == typeof (WbTranslationComponent))
        {
            Texture texture = AssetDatabase.LoadAssetAtPath("Assets/Editor/WbEditorTools/Resources/MovementComponent/TranslationAxis.png", typeof(Texture)) as Texture; 
            if (texture != null)
            {
                EditorGUILayout.HelpBox("The right input always pushes the Object along the selected axis (in this case the y-axis).", MessageType.Info);
                Rect r = EditorGUILayout.BeginVertical();
                EditorGUI.DrawPreviewTexture(r, texture, null, ScaleMode.ScaleToFit);
                GUILayout.Space(texture.height);
                EditorGUILayout.EndVertical();
            }
        }
    }
    public void displayMovementHelp()
    {

    }
}
