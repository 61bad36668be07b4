/*
 * Draws the hinge lock inspector after the shared base settings. A General foldout holds the lock
 * sounds and the toggle-lock input binding. A HingeLock foldout holds the lock state, joint and
 * spring settings. The target and its GameObject are cached lazily on the first draw, so no Awake
 * is needed. Inside the HingeLock section, an empty joint reference is filled from a
 * ConfigurableJoint on the same object before the joint field is drawn.
 */
using UnityEditor;
using UnityEngine;

[CustomEditor(typeof(WbHingeLockComponent))]
public class WbHingeLockEditor : WbVehicleComponentBaseEditor
{
	private WbHingeLockComponent editorTarget;
	private GameObject goTarget;

	private static bool showDefaultInspector = false;
	//GENERAL
	static bool foldoutGeneral = false;
	/// <summary>
	/// Both foldout flags are static, so their open or closed state is shared by every hinge lock
	/// inspector.
	/// </summary>
	static bool foldoutHingeLock = false;

	public override void OnInspectorGUI()
	{

		// The cast happens lazily on the first draw and is kept for later passes.
		if (editorTarget == null)
		{
			editorTarget = (WbHingeLockComponent)target;
		}
		if (goTarget == null)
		{
			goTarget = editorTarget.gameObject;
		}

		EditorGUILayout.Space();

		BaseEditorSettings(editorTarget, overrideTooltipDisplay:false);

		using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
		{
			foldoutGeneral = WbEditorGUI.Foldout(foldoutGeneral, label: "General");
			if (foldoutGeneral == true)
			{
				editorTarget.audioOpenLock = (WbVehicleAudioClip)EditorGUILayout.ObjectField("Open Lock", editorTarget.audioOpenLock, typeof(WbVehicleAudioClip), allowSceneObjects: true);
				editorTarget.audioCloseLock = (WbVehicleAudioClip)EditorGUILayout.ObjectField("Close Lock", editorTarget.audioCloseLock, typeof(WbVehicleAudioClip), allowSceneObjects: true);

				EditorGUILayout.Space();

				using (new WbEditorGUIVerticalBlock(GUI.skin.box))
				{
					WbEditorGUI.BoldPrefixLabelField("Input - Toggle Lock");
					editorTarget.buttonName = EditorGUILayout.TextField("Unique Name", editorTarget.buttonName);
					editorTarget.buttonDefaultKey = EditorGUILayout.TextField("Default Key", editorTarget.buttonDefaultKey);
					editorTarget.buttonDefaultAltKey = EditorGUILayout.TextField("Alternative Key", editorTarget.buttonDefaultAltKey);
					// ExpandWidth(false) stops the left-aligned toggle from stretching across the
					// inspector.
					editorTarget.buttonAltKeyIsAxis = EditorGUILayout.ToggleLeft("Alt Is Axis", editorTarget.buttonAltKeyIsAxis, GUILayout.ExpandWidth(false));
				}
			}
		}

		using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
		{
			foldoutHingeLock = WbEditorGUI.Foldout(foldoutHingeLock, label: "HingeLock");
			if (foldoutHingeLock == true)
			{
				editorTarget.startLocked = WbEditorGUI.OnOffSwitch("Locked On Start", editorTarget.startLocked);
				editorTarget.resetOnExit = WbEditorGUI.OnOffSwitch("Reset On Exit", editorTarget.resetOnExit);
				editorTarget.hasManualInput = WbEditorGUI.OnOffSwitch("Has Manual Input", editorTarget.hasManualInput);
				// The fill state, lock state and lock threshold sliders all clamp their values to
				// the range 0 to 1.
				editorTarget.minFillStateToLock = WbEditorGUI.Slider("Fillstate To Lock", editorTarget.minFillStateToLock, 0f, 1f);
				editorTarget.targetComponent = WbEditorGUI.ObjectField<WbMovementComponent>("Target Component", editorTarget.targetComponent, true);
				editorTarget.lockState = WbEditorGUI.Slider("LockState", editorTarget.lockState, 0f, 1f);
				editorTarget.lockThreshold = WbEditorGUI.Slider("LockThreshold", editorTarget.lockThreshold, 0f, 1f);

				EditorGUILayout.Space();

				// The reference is filled only when it is empty and the object has a joint. A
				// joint assigned from another object is therefore never replaced.
				if ((editorTarget.confJoint == null) && (editorTarget.GetComponent<ConfigurableJoint>() != null))
				{
					editorTarget.confJoint = editorTarget.GetComponent<ConfigurableJoint>();
				}

				// The field is drawn after the auto-fill, so it shows the joint that was found.
				// The user can still swap it for any joint in the scene.
				editorTarget.confJoint = (ConfigurableJoint)EditorGUILayout.ObjectField("Configurable Joint", editorTarget.confJoint, typeof(ConfigurableJoint), allowSceneObjects: true);

				editorTarget.centerOfMass = EditorGUILayout.Vector3Field("Center Of Mass", editorTarget.centerOfMass);

				editorTarget.hasLimits = WbEditorGUI.OnOffSwitch("Has Limits", editorTarget.hasLimits);
				// The angle fields appear only while Has Limits is on. Switching it off hides them
				// but keeps their stored values.
				if (editorTarget.hasLimits)
				{
					editorTarget.minAngle = EditorGUILayout.FloatField("Min Angle", editorTarget.minAngle);
					editorTarget.maxAngle = EditorGUILayout.FloatField("Max Angle", editorTarget.maxAngle);
				}

				// The labels prefix these with Free to separate them from the snap set below,
				// while the fields themselves are named spring, bounce, damper and
				// freeAngularDrag.
				editorTarget.spring = EditorGUILayout.FloatField("Free Spring", editorTarget.spring);
				editorTarget.bounce = EditorGUILayout.FloatField("Free Bounce", editorTarget.bounce);
				editorTarget.damper = EditorGUILayout.FloatField("Free Damper", editorTarget.damper);
				editorTarget.freeAngularDrag = EditorGUILayout.FloatField("Free Angular Drag", editorTarget.freeAngularDrag);

				EditorGUILayout.Space();

				// The snap values form their own set of spring, damper, force and angular drag,
				// edited apart from the free values above.
				editorTarget.snapSpring = EditorGUILayout.FloatField("Snap Spring", editorTarget.snapSpring);
				editorTarget.snapDamper = EditorGUILayout.FloatField("Snap Damper", editorTarget.snapDamper);
				editorTarget.snapForce = EditorGUILayout.FloatField("Snap Force", editorTarget.snapForce);
				editorTarget.snapAngularDrag = EditorGUILayout.FloatField("Snap Angular Drag", editorTarget.snapAngularDrag);

				EditorGUILayout.Space();

				// Indicator accepts any GameObject, including objects in the open scene.
				editorTarget.indicator = (GameObject)EditorGUILayout.ObjectField("Indicator", editorTarget.indicator, typeof(GameObject), allowSceneObjects: true);
			}
		}
	}
}
