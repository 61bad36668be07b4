/*
 * Custom inspector for WbJointComponent that, in edit mode, writes its values straight onto the
 * object's Rigidbody and ConfigurableJoint on every draw. Each OnInspectorGUI call caches the
 * target, applies the base settings, and in play mode shows only the default inspector. Otherwise
 * it sets the hide flags of the Rigidbody and joint from the debug switch, and looks up the owning
 * WbVehicle if none is set. While the Physics foldout is open it builds the joint: linear motion
 * and Y/Z rotation locked, no breaking, and for a hinge the axis, angular X limits, anchors and a
 * position drive. It ends by asking for a repaint.
 */
using System;
using UnityEditor;
using UnityEngine;

[CustomEditor (typeof (WbJointComponent))]
public class WbJointComponentEditor : WbVehicleComponentBaseEditor
{
    /// <summary>
    /// Filled from target on the first draw and kept; goTarget is filled from its GameObject the
    /// same way.
    /// </summary>
    public  WbJointComponent editorTarget;
    private GameObject       goTarget;
    
    #region Foldouts
    /// <summary>
    /// Static, so the Physics foldout state is shared by every joint inspector and stays as it was
    /// when another joint is selected.
    /// </summary>
    private static bool foldoutPhysics;
    #endregion
	
	public static bool showDefaultInspector = false;
	
	public override void OnInspectorGUI (){
        if (editorTarget == null)
        {
            editorTarget = (WbJointComponent) target;
        }

        if (goTarget == null)
        {
            goTarget = editorTarget.gameObject;
        }
        BaseEditorSettings(editorTarget);
        // In play mode only the default inspector is drawn, so none of the joint and Rigidbody
        // writes below run while the game plays.
        if (Application.isPlaying || editorTarget == null)
        {
            DrawDefaultInspector();
            return;
        }
        EditorGUILayout.Space();

        // The switch decides whether the Rigidbody and joint are listed in the inspector: on gives
        // them HideFlags.None, off gives HideInInspector; either way they stay on the object.
        editorTarget.debug = WbEditorGUI.OnOffSwitch("Show Joint / Rigidbody", editorTarget.debug);

        if (editorTarget.debug)
        {
			if(editorTarget.rigidbody != null)
			    editorTarget.rigidbody.hideFlags = HideFlags.None;
							
			if (editorTarget.connectingJoint != null)
				editorTarget.connectingJoint.hideFlags = HideFlags.None;
        }
        else
        {
			if(editorTarget.rigidbody != null)
                editorTarget.rigidbody.hideFlags = HideFlags.HideInInspector;

            if (editorTarget.connectingJoint != null)
                editorTarget.connectingJoint.hideFlags = HideFlags.HideInInspector;
        }

        // Walks up from the parent to the first ancestor with a WbVehicle, or to the root if none
        // has one; then the vehicle stays null, as it does for an object with no parent.
        if (editorTarget.vehicle == null && editorTarget.transform.parent != null)
        {
            Transform theVehicleObject = editorTarget.transform.parent;
            while (theVehicleObject.GetComponent<WbVehicle>() == null && theVehicleObject.parent != null)
            {
                theVehicleObject = theVehicleObject.parent;
            }
            editorTarget.vehicle = theVehicleObject.GetComponent<WbVehicle>();
        }

        EditorGUILayout.Space();

        //Physics
        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            foldoutPhysics = WbEditorGUI.Foldout(foldoutPhysics, "Physics");
            if (foldoutPhysics)
            {
			// Fetched or added through GetOrAddComponent on every draw while the foldout is open,
			// so opening the foldout is what gives connectingJoint a value.
			editorTarget.connectingJoint             = editorTarget.gameObject.GetOrAddComponent<ConfigurableJoint>();
			// The chosen body is written to the joint at once, and again further down after the
			// joint type is read.
			editorTarget.connectedRigidbody          = (Rigidbody) EditorGUILayout.ObjectField("Connected Body", editorTarget.connectedRigidbody, typeof(Rigidbody), true);
            if(editorTarget.connectingJoint != null)
                editorTarget.connectingJoint.connectedBody = editorTarget.connectedRigidbody;

            editorTarget.useVehicleCoM = EditorGUILayout.Toggle("Use Vehicle Center Of Mass", editorTarget.useVehicleCoM);
			
			// With the vehicle's center of mass in use the field is recalculated every draw, so a
			// value typed into the next field is replaced on the next draw. It is the world-space
			// offset from this object to the vehicle plus VehicleCoM: vehicle at (0,0,0), this
			// object at (2,1,0) and VehicleCoM (0,0.5,0) give (-2,-0.5,0).
			if(editorTarget.useVehicleCoM && editorTarget.vehicle != null){
			    editorTarget.centerOfMass = editorTarget.vehicle.transform.position - editorTarget.transform.position + editorTarget.vehicle.VehicleCoM;
			}
            editorTarget.centerOfMass = EditorGUILayout.Vector3Field("Center Of Mass", editorTarget.centerOfMass);
			// The offset is added unrotated to the world position, and three half-unit arrows
			// along the object's own axes mark that point.
			Vector3 centerOfMassVisual = editorTarget.transform.position + editorTarget.centerOfMass;
            WbDebugDraw.Arrow(centerOfMassVisual, editorTarget.transform.up * 0.5f);
            WbDebugDraw.Arrow(centerOfMassVisual, editorTarget.transform.right * 0.5f);
            WbDebugDraw.Arrow(centerOfMassVisual, editorTarget.transform.forward * 0.5f);

            // Mass is kept in 0.001 to 50 before it reaches the Rigidbody: 0 becomes 0.001 and 120
            // becomes 50.
            editorTarget.componentMass           = Mathf.Clamp(EditorGUILayout.FloatField("Mass", editorTarget.componentMass), 0.001f, 50);
            editorTarget.rigidbody.mass          = editorTarget.componentMass;
            editorTarget.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
            editorTarget.rigidbody.useGravity    = WbEditorGUI.OnOffSwitch("Use Gravity", editorTarget.rigidbody.useGravity);
            editorTarget.jointType               = (WbJointComponentType)EditorGUILayout.EnumPopup("Joint Type", editorTarget.jointType);
			
			// Projection pulls the bodies back when the joint drifts more than 0.05 units or 0.05
			// degrees from its constraint.
			editorTarget.connectingJoint.projectionMode = JointProjectionMode.PositionAndRotation;
			editorTarget.connectingJoint.projectionAngle = 0.05f;
			editorTarget.connectingJoint.projectionDistance = 0.05f;
			
            if(editorTarget.connectingJoint != null)
                editorTarget.connectingJoint.connectedBody      = editorTarget.connectedRigidbody;
			
            // These locks and the infinite break force and torque apply to every joint type, so at
            // most rotation about the joint axis (angular X) can be free, and the joint never
            // breaks under load.
            editorTarget.connectingJoint.xMotion    = ConfigurableJointMotion.Locked;
            editorTarget.connectingJoint.yMotion    = ConfigurableJointMotion.Locked;
            editorTarget.connectingJoint.zMotion    = ConfigurableJointMotion.Locked;
            editorTarget.connectingJoint.angularYMotion = ConfigurableJointMotion.Locked;
            editorTarget.connectingJoint.angularZMotion = ConfigurableJointMotion.Locked;
            editorTarget.connectingJoint.breakForce = Mathf.Infinity;
            editorTarget.connectingJoint.breakTorque = Mathf.Infinity;
			
            // Fixed also locks X rotation, leaving the joint fully rigid; a joint that was a
            // hinge before gets locked again here.
            if (editorTarget.jointType == WbJointComponentType.Fixed)
            {
                editorTarget.connectingJoint.angularXMotion = ConfigurableJointMotion.Locked;
            }
            if (editorTarget.jointType == WbJointComponentType.Hinge)
            {
                // The choice only sets the joint's axis in the object's local space; the angular X
                // limits and drive below act about this axis.
                editorTarget.hingeAxis = (WbAxis) EditorGUILayout.EnumPopup("Hinge Axis", editorTarget.hingeAxis);
                switch (editorTarget.hingeAxis)
                {
                    case WbAxis.X:
                        editorTarget.connectingJoint.axis = new Vector3(1, 0, 0);
                        break;
                    case WbAxis.Y:
                        editorTarget.connectingJoint.axis = new Vector3(0, 1, 0);
                        break;
                    case WbAxis.Z:
                        editorTarget.connectingJoint.axis = new Vector3(0, 0, 1);
                        break;
					// Neg_X_Axis gives the X axis reversed. Other values leave the previous axis
					// unchanged.
					case WbAxis.Neg_X_Axis:
						editorTarget.connectingJoint.axis = new Vector3(-1, 0, 0);
						break;

                }
                // Limits are in degrees about the hinge axis and go unchanged into the low and
                // high angular X limits.
                editorTarget.minLimit   = EditorGUILayout.FloatField("Min Limit (deg)", editorTarget.minLimit);
                editorTarget.maxLimit   = EditorGUILayout.FloatField("Max Limit (deg)", editorTarget.maxLimit);

                editorTarget.anchor     = EditorGUILayout.Vector3Field("Joint Anchor", editorTarget.anchor);
                editorTarget.connectingJoint.anchor = editorTarget.anchor;

                editorTarget.autoConfigureConnectedAnchor = EditorGUILayout.Toggle("Auto Configure Connected Anchor", editorTarget.autoConfigureConnectedAnchor);
                editorTarget.connectingJoint.autoConfigureConnectedAnchor = editorTarget.autoConfigureConnectedAnchor;
                // With auto configure on, the joint's own connected anchor is copied back and the
                // field is greyed out; GUI.enabled is turned back on after the field so the spring
                // settings below stay editable.
                if (editorTarget.autoConfigureConnectedAnchor)
                {
                    editorTarget.connectedAnchor = editorTarget.connectingJoint.connectedAnchor;
                    GUI.enabled = false;
                }
                editorTarget.connectedAnchor = EditorGUILayout.Vector3Field("Connected Anchor", editorTarget.connectedAnchor);
                if (!editorTarget.autoConfigureConnectedAnchor)
                {
                    // Only a hand-set anchor is written to the joint; in auto mode the joint keeps
                    // computing its own.
                    editorTarget.connectingJoint.connectedAnchor = editorTarget.connectedAnchor;
                }
                else
                {
                    GUI.enabled = true;
                }

                
                editorTarget.springForce    = EditorGUILayout.FloatField("Spring Force", editorTarget.springForce);
                editorTarget.springDamper   = EditorGUILayout.FloatField("Damper Force", editorTarget.springDamper);
                // Bounciness is kept in 0 to 1, so 1.5 becomes 1, and both limits share it.
                editorTarget.bounce         = Mathf.Clamp01(EditorGUILayout.FloatField("Bounciness", editorTarget.bounce));
                // Limited lets angular X move only between the low and high limits set next.
                editorTarget.connectingJoint.angularXMotion = ConfigurableJointMotion.Limited;

                // A new SoftJointLimit leaves contactDistance at its default; only limit and
                // bounciness are set.
                var lowLimit = new SoftJointLimit();
                lowLimit.limit = editorTarget.minLimit;
                lowLimit.bounciness = editorTarget.bounce;
                editorTarget.connectingJoint.lowAngularXLimit = lowLimit;

                var upperLimit = new SoftJointLimit();
                upperLimit.limit = editorTarget.maxLimit;
                upperLimit.bounciness = editorTarget.bounce;
                editorTarget.connectingJoint.highAngularXLimit = upperLimit;

                // JointDrive is a struct, so it is copied, changed and assigned back; changing the
                // copy alone would not reach the joint.
                var tempDrive = editorTarget.connectingJoint.angularXDrive;
                tempDrive.mode = JointDriveMode.Position;
                tempDrive.positionSpring = editorTarget.springForce;
                tempDrive.positionDamper = editorTarget.springDamper;
                editorTarget.connectingJoint.angularXDrive = tempDrive;

            }
            }
		}

        // Repainting on every draw keeps the inspector redrawing, so the recalculated center of
        // mass and joint values show without waiting for input.
        Repaint();
    }
	
}
