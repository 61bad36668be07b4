/*
 * Replaces Unity's built-in Rigidbody inspector. OnEnable copies the body's settings into editor
 * fields and splits its constraint mask into six lock flags. OnInspectorGUI edits those copies,
 * rebuilds the mask, and only after a control changes records one Undo step and writes every copy
 * back. When more than one object is selected, it falls back to the default inspector. An
 * "Advanced Infos" foldout shows runtime values and three toggles that OnSceneGUI reads to draw
 * the center of mass, velocity and angular velocity in the scene.
 */
using UnityEngine;
using UnityEditor;

[CanEditMultipleObjects]
[CustomEditor(typeof(Rigidbody))]
//Custom Rigidbody editor, which Adds an advanced Menu
public class WbRigidBodyEditor : Editor
{
    /// <summary>
    /// Set in OnEnable; every other method reads the body through this field.
    /// </summary>
    Rigidbody rb;
    /// <summary>
    /// Both foldout flags are static, so they are shared by all instances of this editor and stay
    /// open or closed when the selection changes.
    /// </summary>
    public static bool infoFoldout;
    public static bool constraintsFoldout = false;

    /// <summary>
    /// These per-instance copies are what the controls edit; they reach the Rigidbody only through
    /// the change-check block in OnInspectorGUI.
    /// </summary>
    bool lockX;
    bool lockY;
    bool lockZ;
    bool lockXRot;
    bool lockYRot;
    bool lockZRot;
    float mass;
    float drag;
    float angularDrag;    
    bool useGravity;
    bool isKinematic;
    RigidbodyInterpolation interpolation;
    CollisionDetectionMode collisionDetectionMode;
    RigidbodyConstraints constraints;
	
    bool showVelocity;
    bool showAngularVelocity;
    bool showCenterOfMass;

    /// <summary>
    /// Holds the pending solver count until "Apply SolverCount" is pressed.
    /// </summary>
    int cacheSolverCount;

    public void OnEnable()
    {
        rb = target as Rigidbody;
        cacheSolverCount = rb.solverIterationCount;

        // Each flag tests one bit of the mask. For example, constraints = FreezePositionX |
        // FreezeRotationY gives lockX and lockYRot true and the other four false.
        lockX = ((int)rb.constraints & (int)RigidbodyConstraints.FreezePositionX) == (int)RigidbodyConstraints.FreezePositionX;
        lockY = ((int)rb.constraints & (int)RigidbodyConstraints.FreezePositionY) == (int)RigidbodyConstraints.FreezePositionY;
        lockZ = ((int)rb.constraints & (int)RigidbodyConstraints.FreezePositionZ) == (int)RigidbodyConstraints.FreezePositionZ;
        lockXRot = ((int)rb.constraints & (int)RigidbodyConstraints.FreezeRotationX) == (int)RigidbodyConstraints.FreezeRotationX;
        lockYRot = ((int)rb.constraints & (int)RigidbodyConstraints.FreezeRotationY) == (int)RigidbodyConstraints.FreezeRotationY;
        lockZRot = ((int)rb.constraints & (int)RigidbodyConstraints.FreezeRotationZ) == (int)RigidbodyConstraints.FreezeRotationZ;
        mass = rb.mass;
        drag = rb.drag;
        angularDrag = rb.angularDrag;
        useGravity = rb.useGravity;
        isKinematic = rb.isKinematic;
        interpolation = rb.interpolation;
        collisionDetectionMode = rb.collisionDetectionMode;
        constraints = rb.constraints;
    }

    public override void OnInspectorGUI()
    {
        //Fallback: Multiedit inspector
        if (Selection.objects.Length > 1)
        {
            EditorGUILayout.Space();
            DrawDefaultInspector();
            return;
        }

        // Every control drawn before the matching EndChangeCheck counts as a change, including the
        // play-mode solver field.
        EditorGUI.BeginChangeCheck();
        EditorGUILayout.BeginHorizontal();
        // Abs turns a typed negative into its positive value, for example -3 becomes 3.
        mass = WbMath.Abs(EditorGUILayout.FloatField("Mass", mass));
        // The label uses rb.mass, the value already applied, multiplied by 10000; a mass of 2.5
        // shows "25000 kg".
        EditorGUILayout.LabelField(rb.mass * 10000 + " kg", GUILayout.MaxWidth(Screen.width / 3));
        EditorGUILayout.EndHorizontal();

        // A mass of 10 equals 100000 kg at the factor of 10000. This only shows a warning; the
        // value is not clamped.
        if (mass > 10)
        {
            EditorGUILayout.HelpBox("Mass should not be bigger than 100000 kg!", MessageType.Error);
        }
        // A typed 0 is replaced by 1e-13, so this inspector never assigns exactly zero to rb.mass.
        if (mass == 0f)
        {
            mass = 1e-13f;
        }

        drag = WbMath.Abs(EditorGUILayout.FloatField("Drag", drag));
        angularDrag = WbMath.Abs(EditorGUILayout.FloatField("Angular Drag", angularDrag));

        useGravity = EditorGUILayout.Toggle("Use Gravity", useGravity);
        isKinematic = EditorGUILayout.Toggle("Is Kinematic", isKinematic);
        interpolation = (RigidbodyInterpolation)EditorGUILayout.EnumPopup("Interpolate", interpolation);
        collisionDetectionMode = (CollisionDetectionMode)EditorGUILayout.EnumPopup("Collision Detection", collisionDetectionMode);

        // The solver controls appear only in play mode. The field is clamped to 1..255, so typing
        // 300 gives 255, and Apply writes the value straight to the body outside the Undo record
        // below.
        if (Application.isPlaying)
        {
            EditorGUILayout.LabelField("SolverCount: " + rb.solverIterationCount);
            cacheSolverCount = Mathf.Clamp(EditorGUILayout.IntField("Set SolverCount", cacheSolverCount), 1, 255);
            if (WbEditorGUI.ButtonUnexpanded("Apply SolverCount"))
            {
                rb.solverIterationCount = cacheSolverCount;
            }
        }

        constraintsFoldout = EditorGUILayout.Foldout(constraintsFoldout, "Constraints");
        if (constraintsFoldout)
        {
            EditorGUILayout.BeginHorizontal(GUILayout.ExpandWidth(false));
            GUILayout.Space(50);
            EditorGUILayout.LabelField("Position", GUILayout.Width(100));
            lockX = EditorGUILayout.ToggleLeft("X", lockX, GUILayout.Width(40));
            lockY = EditorGUILayout.ToggleLeft("Y", lockY, GUILayout.Width(40));
            lockZ = EditorGUILayout.ToggleLeft("Z", lockZ, GUILayout.Width(40));
            EditorGUILayout.EndHorizontal();
            EditorGUILayout.BeginHorizontal();
            GUILayout.Space(50);
            EditorGUILayout.LabelField("Rotation", GUILayout.Width(100));
            lockXRot = EditorGUILayout.ToggleLeft("X", lockXRot, GUILayout.Width(40));
            lockYRot = EditorGUILayout.ToggleLeft("Y", lockYRot, GUILayout.Width(40));
            lockZRot = EditorGUILayout.ToggleLeft("Z", lockZRot, GUILayout.Width(40));
            EditorGUILayout.EndHorizontal();
        }

        // The mask is rebuilt from the six flags on every pass, so it always matches them, even
        // while the constraints foldout is collapsed.
        constraints = RigidbodyConstraints.None;

        if (lockX)
        {
            constraints |= RigidbodyConstraints.FreezePositionX;
        }
        if (lockY)
        {
            constraints |= RigidbodyConstraints.FreezePositionY;
        }
        if (lockZ)
        {
            constraints |= RigidbodyConstraints.FreezePositionZ;
        }

        if (lockXRot)
        {
            constraints |= RigidbodyConstraints.FreezeRotationX;
        }
        if (lockYRot)
        {
            constraints |= RigidbodyConstraints.FreezeRotationY;
        }
        if (lockZRot)
        {
            constraints |= RigidbodyConstraints.FreezeRotationZ;
        }

        // On any change, all eight properties are written back together under one Undo step, not
        // only the one that changed.
        if (EditorGUI.EndChangeCheck())
        {
            Undo.RecordObject(rb, "Changed RB settings");
            rb.mass = mass;
            rb.drag = drag;
            rb.angularDrag = angularDrag;
            rb.useGravity = useGravity;
            rb.isKinematic = isKinematic;
            rb.interpolation = interpolation;
            rb.collisionDetectionMode = collisionDetectionMode;
            rb.constraints = constraints;
        }

        infoFoldout = EditorGUILayout.Foldout(infoFoldout, "Advanced Infos");
        if (infoFoldout)
        {
            EditorGUILayout.BeginHorizontal();
            // This assigns rb.centerOfMass on every pass while the foldout is open, outside the
            // change check and Undo. From then on the body keeps an explicitly set center of mass.
            rb.centerOfMass = EditorGUILayout.Vector3Field("Center of Mass", rb.centerOfMass);

            // The tint matches the color the scene view uses for this marker; resetting to white
            // stops it from spreading to later controls.
            if (showCenterOfMass) { GUI.color = Color.blue; }
            showCenterOfMass = EditorGUILayout.Toggle(string.Empty, showCenterOfMass, GUILayout.Width(15));
            GUI.color = Color.white;

            EditorGUILayout.EndHorizontal();

            EditorGUILayout.BeginHorizontal();

            // Disabling the GUI makes the velocity field display-only; the value can be changed
            // only through the R button.
            GUI.enabled = false;
            EditorGUILayout.Vector3Field("Velocity", rb.velocity);
            GUI.enabled = true;

            if (showVelocity) { GUI.color = Color.yellow; }
            showVelocity = EditorGUILayout.Toggle(string.Empty, showVelocity, GUILayout.Width(15));
            GUI.color = Color.white;

            // R sets the body's velocity to zero at once, without an Undo record.
            if (GUILayout.Button("R", GUILayout.Width(20), GUILayout.Height(15)))
            {
                rb.velocity = Vector3.zero;
            }

            EditorGUILayout.EndHorizontal();

            EditorGUILayout.BeginHorizontal();

            GUI.enabled = false;
            EditorGUILayout.Vector3Field("Angular Velocity", rb.angularVelocity);
            GUI.enabled = true;

            if (showAngularVelocity) { GUI.color = Color.cyan; }
            showAngularVelocity = EditorGUILayout.Toggle(string.Empty, showAngularVelocity, GUILayout.Width(15));
            GUI.color = Color.white;

            EditorGUILayout.EndHorizontal();

            // Everything up to the Wake up button is read-only; the button is drawn enabled.
            GUI.enabled = false;

            EditorGUILayout.BeginHorizontal();
            EditorGUILayout.Vector3Field("Intertia Tensor", rb.inertiaTensor);
            GUILayout.Space(20);
            EditorGUILayout.EndHorizontal();

            EditorGUILayout.BeginHorizontal();
            // The rotation is stored as a quaternion and shown as Euler angles.
            EditorGUILayout.Vector3Field("Intertia Tensor Rotation", rb.inertiaTensorRotation.eulerAngles);
            GUILayout.Space(20);
            EditorGUILayout.EndHorizontal();

            EditorGUILayout.Space();

            EditorGUILayout.LabelField("Sleeping: " + rb.IsSleeping());

            GUI.enabled = true;
            if (WbEditorGUI.ButtonUnexpanded("Wake up"))
            {
                rb.WakeUp();
            }

            GUI.enabled = true;
        }
        // Calling Repaint from inside the inspector requests another draw, so live values such as
        // velocity and sleep state keep refreshing while the body is selected.
        EditorUtility.SetDirty(rb);
        Repaint();
    }

    /// <summary>
    /// Each drawing runs only when its toggle is on.
    /// </summary>
    private void OnSceneGUI()
    {
        //Draw CenterOfMass
        if (showCenterOfMass)
        {
            WbDebugDraw.Sphere(rb.worldCenterOfMass, 0.1f, Color.blue);
        }
        //Draw Velocity
        if (showVelocity)
        {
            // Each line starts at the world center of mass and extends by the vector itself, so a
            // velocity of (0, 0, 5) draws a 5-unit line along Z.
            Debug.DrawLine(rb.worldCenterOfMass, rb.worldCenterOfMass + rb.velocity, Color.yellow);
        }
        //Draw AngularVelocity
        if (showAngularVelocity)
        {
            Debug.DrawLine(rb.worldCenterOfMass, rb.worldCenterOfMass + rb.angularVelocity, Color.cyan);
        }
    }
}
