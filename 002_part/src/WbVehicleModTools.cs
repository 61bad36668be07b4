/*
 * Adds Unity editor commands under one "VehicleEditor" menu for making, checking and shipping
 * vehicle mods. The largest command builds a complete drivable vehicle hierarchy from scratch. It
 * adds default physics, input, control, visuals, sound, camera, colliders, seats, triggers and
 * four wheels, then wires every component reference. Other commands spawn sample prefabs or a sky
 * prefab, open helper windows and show dialogs. The methods share no fields of their own; they
 * work on the current editor selection and on an EditorPrefs key that remembers the last export
 * folder. Export and publish both require a selected root carrying WbVehicle, run
 * WbModExporterEditor.CheckMod, and let the user choose among showing errors, continuing and
 * cancelling before they export.
 */
using System.Collections.Generic;
using System.IO;
using UnityEditor;
using UnityEngine;

/// <summary>
/// Every member is static and is reached through its MenuItem attribute. Deriving from
/// MonoBehaviour lets FindObjectOfType and DestroyImmediate be called unqualified.
/// </summary>
public class WbVehicleModTools : MonoBehaviour {

    public static string lastExportPath = string.Empty;

    /// <summary>
    /// Builds the root with WbVehicle and two children: "Components" for the component root, and
    /// "Driving" for the Rigidbody, the driving scripts and every other part. Because the Rigidbody
    /// sits on Driving, physics moves Driving and its subtree, not the root. References to the
    /// created objects are assigned after the objects exist, so the order of creation matters when
    /// steps are moved.
    /// </summary>
    [MenuItem ("VehicleEditor/Add new Mod Template", priority = 1)]
    public static void addNewVehicleTemplate () {
        // new GameObject places each object in the active scene at the world origin. Every later
        // object is positioned relative to its parent through localPosition.
        GameObject rootVehicle = new GameObject ("newModVehicle");

        GameObject gComponents = new GameObject ("Components");
        GameObject drivingParent = new GameObject ("Driving");
        gComponents.transform.parent = rootVehicle.transform;
        drivingParent.transform.parent = rootVehicle.transform;

        GameObject gCenterOfMass = new GameObject ("CenterOfMass");
        gCenterOfMass.transform.parent = drivingParent.transform;
        // The point sits 0.5 above Driving's origin and is handed to vehicleControl.centerOfMass
        // further down.
        gCenterOfMass.transform.localPosition = new Vector3 (0, 0.5f, 0);        

        /* Add needed WbVehicle* SCripts via AddComponent .... */
        WbVehicle vehicle = rootVehicle.AddComponent<WbVehicle> ();
        vehicle.vehicleSpawnType = WbVehicleSpawnType.UserMade;
        vehicle.vehicleID = string.Empty;

        Rigidbody drivingRigidbody = drivingParent.AddComponent<Rigidbody> ();
        // The expression evaluates to 1.32 before it is stored.
        drivingRigidbody.mass = 1320f / 1000f;
        // Interpolate smooths the rendered motion between physics steps. Discrete collision
        // detection checks contacts only at each step.
        drivingRigidbody.interpolation = RigidbodyInterpolation.Interpolate;
        drivingRigidbody.collisionDetectionMode = CollisionDetectionMode.Discrete;

        WbVehicleComponentRoot componentRoot = gComponents.AddComponent<WbVehicleComponentRoot> ();
        // Priorities set in this method are 5 for each wheel, 10 for control, 20 for input, 30 for
        // visuals and 40 for sound. The component root and the skidmarks get no priority here.
        componentRoot.functionGroup = WbVehicleFunctionGroup.DriveAndSound;


        WbVehicleInput vehicleInput = drivingParent.AddComponent<WbVehicleInput> ();
        vehicleInput.functionGroup = WbVehicleFunctionGroup.DriveAndSound;
        vehicleInput.componentPriority = 20;

        // The pair 30 and 80 matches the speed range given to the follow camera's zoom below.
        vehicleInput.steeringDecreaseMinSpeed = 30;
        vehicleInput.steeringDecreaseMaxSpeed = 80;

        vehicleInput.inertiaEnabled = true;
        vehicleInput.inertiaFactor = 0.5f;
        vehicleInput.inertiaAutoCorrectfactor = 2;
        vehicleInput.inertiaIncreaseBySpeed = true;
        vehicleInput.inertiaIncreaseFactor = 0.5f;

        vehicleInput.steeringDecreaseBySpeed = true;
        vehicleInput.steeringDecreaseFactor = 0.5f;

        WbVehicleControl vehicleControl = drivingParent.AddComponent<WbVehicleControl> ();
        vehicleControl.functionGroup = WbVehicleFunctionGroup.DriveAndSound;
        vehicleControl.componentPriority = 10;
        // This references the CenterOfMass transform created at the top of the method, so that
        // object must be created before this line.
        vehicleControl.centerOfMass = gCenterOfMass.transform;
        vehicleControl.offroadVehicle = false;
        vehicleControl.maxSpeedForward = 104.5f;
        vehicleControl.maxSpeedBackward = 15.5f;
        vehicleControl.tractionMode = WbTractionMode.RearWheel;
        vehicleControl.tractionControl = true;
        vehicleControl.abs = true;

        vehicleControl.forwardWheelFriction = new WbVehicleFrictionCurve (800f, 5f, 250f);
        vehicleControl.sidewaysWheelFriction = new WbVehicleFrictionCurve (650f, 5f, 200f);

        vehicleControl.steerAngleMax01 = 49;
        vehicleControl.motorForceFactor = 2;
        vehicleControl.frontSidewaysGrip = 0.75f;
        vehicleControl.rearSidewaysGrip = 0.95f;
        vehicleControl.airDrag = 0.28f;
        vehicleControl.frictionDrag = 1.2f;


        WbVehicleVisuals vehicleVisual = drivingParent.AddComponent<WbVehicleVisuals> ();
        vehicleVisual.functionGroup = WbVehicleFunctionGroup.DriveAndSound;
        vehicleVisual.componentPriority = 30;
        vehicleVisual.sidewaysSkidmarksRange = 1.5f;
        vehicleVisual.wheelGroundedBias = 0.01f;

        WbVehicleSound vehicleSound = drivingParent.AddComponent<WbVehicleSound> ();
        // Sound and skidmarks are put in the Sound function group, while the other driving parts
        // use DriveAndSound.
        vehicleSound.functionGroup = WbVehicleFunctionGroup.Sound;
        vehicleSound.componentPriority = 40;

        WbVehicleSkidmarks skidmarks = drivingParent.AddComponent<WbVehicleSkidmarks> ();
        skidmarks.functionGroup = WbVehicleFunctionGroup.Sound;
        skidmarks.skidmarksEnabled = true;
        // The material is loaded from a fixed project path. The `as` cast leaves skidmarkMaterial
        // null if the load yields no Material.
        skidmarks.skidmarkMaterial = Resources.LoadAssetAtPath ("Assets/Objects/FX/_Source/Skidmarks/Materials/Skidmarks.mat", typeof (Material)) as Material;

        // The WbVehicle root keeps direct references to the control, visuals and input components
        // and to both child branches.
        vehicle.vehicleControl = vehicleControl;
        vehicle.vehicleVisuals = vehicleVisual;
        vehicle.vehicleInput = vehicleInput;

        vehicle.drivingParent = drivingParent.transform;
        vehicle.componentsParent = gComponents.transform;

        GameObject gAudioSources = new GameObject ("AudioSources");
        gAudioSources.transform.parent = drivingParent.transform;

        GameObject gCameraTargets = new GameObject ("CameraTargets");
        gCameraTargets.transform.parent = drivingParent.transform;

        // The follow target sits 2.5 up and 2 forward of Driving's origin, inside "CameraTargets".
        GameObject gCameraFollowTarget = new GameObject ("CT_drive_follow");
        gCameraFollowTarget.transform.parent = gCameraTargets.transform;
        gCameraFollowTarget.transform.localPosition = new Vector3 (0, 2.5f, 2);
        WbCameraTarget followCamera = gCameraFollowTarget.AddComponent<WbCameraTarget> ();
        // Setting a component's name renames its GameObject, so the object created as
        // "CT_drive_follow" ends up named "followCamera".
        followCamera.name = "followCamera";
        followCamera.functionGroup = WbVehicleFunctionGroup.DriveAndSound;
        followCamera.defaultTargetForFunctionGroup = true;
        followCamera.cameraType = WbCameraType.ThirdPerson;

        // Zoom runs from 7.5 to 34 and is driven by vehicle speed between 30 and 80, as the inline
        // comments state.
        followCamera.minZoomDistance = 7.5f;
        followCamera.maxZoomDistance = 34f;
        followCamera.speedZoomMinValue = 30f;// km/h
        followCamera.speedZoomMaxValue = 80f; // km/h
        followCamera.vehicleSpeedZoomActive = true;

        GameObject gColliders = new GameObject ("Colliders");
        gColliders.transform.parent = drivingParent.transform;

        // The 2×2×6 box centred 2 up spans x −1..1, y 1..3 and z −3..3. This matches the
        // placeholder cube mesh below, which uses the same scale and position.
        GameObject gBodyCollider = new GameObject ("Body");
        gBodyCollider.transform.parent = gColliders.transform;
        gBodyCollider.transform.localPosition = new Vector3 (0, 2, 0);
        // The "VehicleParts", "CharacterTrigger" and "VehicleTrigger" layers must exist in the
        // project settings. LayerMask.NameToLayer returns −1 for a name it does not know.
        gBodyCollider.layer = LayerMask.NameToLayer ("VehicleParts");
        BoxCollider bodyBoxCollider = gBodyCollider.AddComponent<BoxCollider> ();
        bodyBoxCollider.size = new Vector3 (2, 2, 6);

        // The low box, 2×0.5×2.5 centred 0.7 up, spans y 0.45..0.95 and fills the gap under the
        // main body box.
        GameObject gBodyLowCollider = new GameObject ("Body_Low");
        gBodyLowCollider.layer = LayerMask.NameToLayer ("VehicleParts");
        gBodyLowCollider.transform.parent = gColliders.transform;
        gBodyLowCollider.transform.localPosition = new Vector3 (0, 0.7f, 0);
        BoxCollider bodyLowBoxCollider = gBodyLowCollider.AddComponent<BoxCollider> ();
        bodyLowBoxCollider.size = new Vector3 (2, 0.5f, 2.5f);

        // The trigger object sits 2 forward of Driving's origin. Its box centre is raised 1.5, so
        // the trigger volume centres at (0, 1.5, 2) in Driving space. Marking it isTrigger means
        // it reports overlaps without blocking movement.
        GameObject gInteractionTrigger = new GameObject ("InteractionTrigger");
        gInteractionTrigger.transform.parent = drivingParent.transform;
        gInteractionTrigger.transform.localPosition = new Vector3 (0, 0, 2);
        gInteractionTrigger.layer = LayerMask.NameToLayer ("CharacterTrigger");

        BoxCollider triggerBoxCollider = gInteractionTrigger.AddComponent<BoxCollider> ();
        triggerBoxCollider.center = new Vector3 (0, 1.5f, 0);
        triggerBoxCollider.size = new Vector3 (3.5f, 2.5f, 2.5f);
        triggerBoxCollider.isTrigger = true;

        GameObject gLookAtPosition = new GameObject ("LookAt");
        gLookAtPosition.transform.parent = gInteractionTrigger.transform;
        gLookAtPosition.transform.localPosition = new Vector3 (0, 2.5f, 0.2f);

        // The context trigger gets both the look-at point created just above and the WbVehicle
        // root.
        WbContextTriggerVehicle contextTriggerVehicle = gInteractionTrigger.AddComponent<WbContextTriggerVehicle> ();
        contextTriggerVehicle.lookAtPosition = gLookAtPosition.transform;
        contextTriggerVehicle.vehicle = vehicle;

        // "Mesh" holds only visible geometry: a placeholder body under "Base" and one pivot per
        // wheel under a "Wheels" object.
        GameObject gMesh = new GameObject ("Mesh");
        gMesh.transform.parent = drivingParent.transform;
        GameObject gMeshBase = new GameObject ("Base");
        gMeshBase.transform.parent = gMesh.transform;

        // CreatePrimitive gives the cube a mesh, a renderer and a BoxCollider. The cube is scaled
        // and placed to coincide with the Body collider.
        GameObject meshBase = GameObject.CreatePrimitive (PrimitiveType.Cube); // Create Temporary standard body mesh
        meshBase.name = "Cube";
        meshBase.layer = LayerMask.NameToLayer ("VehicleParts");
        meshBase.transform.parent = gMeshBase.transform;
        meshBase.transform.localScale = new Vector3 (2, 2, 6);
        meshBase.transform.localPosition = new Vector3 (0, 2, 0);

        GameObject gWheelsMesh = new GameObject ("Wheels");
        gWheelsMesh.transform.parent = gMesh.transform;

        // Each wheel follows the same chain: pivot, then mesh stub, then placeholder cylinder. The
        // pivots sit at x ±1, y 0.5 and z ±2.5, the same height and length as the axis objects for
        // the wheel colliders.
        GameObject gWheelPivotFL = new GameObject ("FL_Wheel_Pivot");
        gWheelPivotFL.transform.parent = gWheelsMesh.transform;
        gWheelPivotFL.transform.localPosition = new Vector3 (-1, 0.5f, 2.5f);

        GameObject gMeshStubFL = new GameObject ("FL_Wheel_Mesh");
        gMeshStubFL.transform.parent = gWheelPivotFL.transform;
        gMeshStubFL.transform.ResetLocal ();

        GameObject meshWheelFL = GameObject.CreatePrimitive (PrimitiveType.Cylinder); // Create Temporary standard wheel mesh
        meshWheelFL.name = "FL_Wheel";
        meshWheelFL.transform.parent = gMeshStubFL.transform;
        meshWheelFL.transform.ResetLocal ();
        // A Unity cylinder stands along its Y axis, 2 high and 1 wide. Turning it 90° about Z lays
        // that axis along X, so the wheel faces sideways. Scaling Y by 0.1 gives a disc 1 across
        // and 0.2 thick, a radius of 0.5 to match the WheelCollider radius set below.
        meshWheelFL.transform.localEulerAngles = new Vector3 (0, 0, 90);
        meshWheelFL.transform.localScale = new Vector3 (1, 0.1f, 1);
        // CreatePrimitive adds a collider to the cylinder, and it is removed here.
        // DestroyImmediate is used because this runs in the editor, where deferred Destroy is not
        // available outside play mode.
        DestroyImmediate (meshWheelFL.collider);
        GameObject gWheelPivotFR = new GameObject ("FR_Wheel_Pivot");
        gWheelPivotFR.transform.parent = gWheelsMesh.transform;
        gWheelPivotFR.transform.localPosition = new Vector3 (1, 0.5f, 2.5f);

        GameObject gMeshStubFR = new GameObject ("FR_Wheel_Mesh");
        gMeshStubFR.transform.parent = gWheelPivotFR.transform;
        gMeshStubFR.transform.ResetLocal ();

        GameObject meshWheelFR = GameObject.CreatePrimitive (PrimitiveType.Cylinder); // Create Temporary standard wheel mesh
        meshWheelFR.name = "FR_Wheel_Mesh";
        meshWheelFR.transform.parent = gMeshStubFR.transform;
        meshWheelFR.transform.ResetLocal ();
        meshWheelFR.transform.localEulerAngles = new Vector3 (0, 0, 90);
        meshWheelFR.transform.localScale = new Vector3 (1, 0.1f, 1);
        DestroyImmediate (meshWheelFR.collider);
        GameObject gWheelPivotRL = new GameObject ("RL_Wheel_Pivot");
        gWheelPivotRL.transform.parent = gWheelsMesh.transform;
        gWheelPivotRL.transform.localPosition = new Vector3 (-1, 0.5f, -2.5f);

        GameObject gMeshStubRL = new GameObject ("RL_Wheel_Mesh");
        gMeshStubRL.transform.parent = gWheelPivotRL.transform;
        gMeshStubRL.transform.ResetLocal ();

        GameObject meshWheelRL = GameObject.CreatePrimitive (PrimitiveType.Cylinder); // Create Temporary standard wheel mesh
        meshWheelRL.name = "RL_Wheel_Mesh";
        meshWheelRL.transform.parent = gMeshStubRL.transform;
        meshWheelRL.transform.ResetLocal ();
        meshWheelRL.transform.localEulerAngles = new Vector3 (0, 0, 90);
        meshWheelRL.transform.localScale = new Vector3 (1, 0.1f, 1);
        DestroyImmediate (meshWheelRL.collider);
        GameObject gWheelPivotRR = new GameObject ("RR_Wheel_Pivot");
        gWheelPivotRR.transform.parent = gWheelsMesh.transform;
        gWheelPivotRR.transform.localPosition = new Vector3 (1, 0.5f, -2.5f);

        GameObject gMeshStubRR = new GameObject ("RR_Wheel_Mesh");
        gMeshStubRR.transform.parent = gWheelPivotRR.transform;
        gMeshStubRR.transform.ResetLocal ();

        GameObject meshWheelRR = GameObject.CreatePrimitive (PrimitiveType.Cylinder); // Create Temporary standard wheel mesh
        meshWheelRR.name = "RR_Wheel_Mesh";
        meshWheelRR.transform.parent = gMeshStubRR.transform;
        meshWheelRR.transform.ResetLocal ();
        meshWheelRR.transform.localEulerAngles = new Vector3 (0, 0, 90);
        meshWheelRR.transform.localScale = new Vector3 (1, 0.1f, 1);
        DestroyImmediate (meshWheelRR.collider);

        // Seats sit 1 up and 2 forward of Driving's origin, 0.5 to each side of centre. Their
        // transforms are stored on WbVehicle.
        GameObject gSeats = new GameObject ("Seats");
        gSeats.transform.parent = drivingParent.transform;

        GameObject gDriverSeat = new GameObject ("DriverSeat");
        gDriverSeat.transform.parent = gSeats.transform;
        gDriverSeat.transform.localPosition = new Vector3 (-0.5f, 1, 2);
        vehicle.driverSeat = gDriverSeat.transform;

        GameObject gPassangerSeat = new GameObject ("PassangerSeat");
        gPassangerSeat.transform.parent = gSeats.transform;
        gPassangerSeat.transform.localPosition = new Vector3 (0.5f, 1, 2);
        vehicle.passengerSeat = gPassangerSeat.transform;

        GameObject gTrafficBlocker = new GameObject ("TrafficBlocker");
        gTrafficBlocker.transform.parent = drivingParent.transform;
        // The traffic blocker is given 4 for its front length, rear length and width.
        WbTrafficBlocker blocker = gTrafficBlocker.AddComponent<WbTrafficBlocker> ();
        blocker.lengthFront = 4;
        blocker.lengthRear = 4;
        blocker.width = 4;

        // The 2.5×2.5×6.5 box centred 2 up extends 0.25 beyond the Body collider on every side. It
        // is a trigger on its own layer. WbVehicleTrigger and WbVehicle each get a reference
        // across to the other side.
        GameObject gVehicleTrigger = new GameObject ("VehicleTrigger");
        gVehicleTrigger.transform.parent = drivingParent.transform;
        gVehicleTrigger.layer = LayerMask.NameToLayer ("VehicleTrigger");
        BoxCollider vehicleTriggerCollider = gVehicleTrigger.AddComponent<BoxCollider> ();
        vehicleTriggerCollider.size = new Vector3 (2.5f, 2.5f, 6.5f);
        vehicleTriggerCollider.center = new Vector3 (0, 2, 0);
        vehicleTriggerCollider.isTrigger = true;
        WbVehicleTrigger vehicleTrigger = gVehicleTrigger.AddComponent<WbVehicleTrigger> ();
        vehicleTrigger.vehicle = vehicle;
        vehicle.vehicleTrigger = vehicleTriggerCollider;

        // Wheel Colliders
        GameObject gWheelsCol = new GameObject ("Wheels");
        // This is a second object named "Wheels", distinct from the one under "Mesh".
        // vehicleVisual.wheelsParent is set to this collider branch, not the mesh branch.
        gWheelsCol.transform.parent = drivingParent.transform;

        GameObject gWheelAxisF = new GameObject ("F_Axis");
        gWheelAxisF.transform.parent = gWheelsCol.transform;
        // The front and rear axis objects sit at z +2.5 and −2.5 and carry the anti-roll bars
        // added below.
        gWheelAxisF.transform.localPosition = new Vector3 (0, 0.5f, 2.5f);

        GameObject gWheelAxisR = new GameObject ("R_Axis");
        gWheelAxisR.transform.parent = gWheelsCol.transform;
        gWheelAxisR.transform.localPosition = new Vector3 (0, 0.5f, -2.5f);

        // Create single wheel col objects
        GameObject gWheelColFL = new GameObject ("FL_WheelCol");
        // Each wheel collider object sits 0.9 to its side of the axis.
        gWheelColFL.transform.parent = gWheelAxisF.transform;
        gWheelColFL.transform.localPosition = new Vector3 (-0.9f, 0, 0);
        GameObject gWheelColFR = new GameObject ("FR_WheelCol");
        gWheelColFR.transform.parent = gWheelAxisF.transform;
        gWheelColFR.transform.localPosition = new Vector3 (0.9f, 0, 0);

        GameObject gWheelColRL = new GameObject ("RL_WheelCol");
        gWheelColRL.transform.parent = gWheelAxisR.transform;
        gWheelColRL.transform.localPosition = new Vector3 (-0.9f, 0, 0);
        GameObject gWheelColRR = new GameObject ("RR_WheelCol");
        gWheelColRR.transform.parent = gWheelAxisR.transform;
        gWheelColRR.transform.localPosition = new Vector3 (0.9f, 0, 0);

        // Add WheelColliders
        WheelCollider gWheelColliderFL = gWheelColFL.AddComponent<WheelCollider> ();
        // JointSpring is a struct and suspensionSpring returns a copy, so a whole new value is
        // assigned rather than fields edited in place. The target position keeps its default of
        // zero. All four wheels get the same suspension, radius and spring.
        gWheelColliderFL.suspensionDistance = 0.12f;
        gWheelColliderFL.center = new Vector3 (-0.2f, 0f, 0);
        gWheelColliderFL.radius = 0.5f;
        gWheelColliderFL.suspensionSpring = new JointSpring {
            spring = 6f,
            damper = 0.067f
        };

        WheelCollider gWheelColliderFR = gWheelColFR.AddComponent<WheelCollider> ();
        gWheelColliderFR.suspensionDistance = 0.12f;
        gWheelColliderFR.center = new Vector3 (0.2f, 0f, 0);
        gWheelColliderFR.radius = 0.5f;
        gWheelColliderFR.suspensionSpring = new JointSpring {
            spring = 6f,
            damper = 0.067f
        };

        WheelCollider gWheelColliderRL = gWheelColRL.AddComponent<WheelCollider> ();
        gWheelColliderRL.suspensionDistance = 0.12f;
        gWheelColliderRL.center = new Vector3 (-0.2f, 0f, 0);
        gWheelColliderRL.radius = 0.5f;
        gWheelColliderRL.suspensionSpring = new JointSpring {
            spring = 6f,
            damper = 0.067f
        };

        WheelCollider gWheelColliderRR = gWheelColRR.AddComponent<WheelCollider> ();
        gWheelColliderRR.suspensionDistance = 0.12f;
        gWheelColliderRR.center = new Vector3 (0.2f, 0f, 0);
        gWheelColliderRR.radius = 0.5f;
        gWheelColliderRR.suspensionSpring = new JointSpring {
            spring = 6f,
            damper = 0.067f
        };

        // Add WbVehicleWheel sctipts to wheels
        WbVehicleWheel wbWheelColFL = gWheelColFL.AddComponent<WbVehicleWheel> ();
        // Every wheel gets priority 5 and skidmark width 0.5. The skidmark offsets differ per
        // wheel.
        wbWheelColFL.componentPriority = 5;
        wbWheelColFL.functionGroup = WbVehicleFunctionGroup.DriveAndSound;
        wbWheelColFL.skidmarksWidth = 0.5f;
        wbWheelColFL.skidmarksOffset = 0.06f;

        WbVehicleWheel wbWheelColFR = gWheelColFR.AddComponent<WbVehicleWheel> ();
        wbWheelColFR.componentPriority = 5;
        wbWheelColFR.functionGroup = WbVehicleFunctionGroup.DriveAndSound;
        wbWheelColFR.skidmarksWidth = 0.5f;
        wbWheelColFR.skidmarksOffset = 0;

        WbVehicleWheel wbWheelColRL = gWheelColRL.AddComponent<WbVehicleWheel> ();
        wbWheelColRL.componentPriority = 5;
        wbWheelColRL.functionGroup = WbVehicleFunctionGroup.DriveAndSound;
        wbWheelColRL.skidmarksWidth = 0.5f;
        wbWheelColRL.skidmarksOffset = 0.2f;

        WbVehicleWheel wbWheelColRR = gWheelColRR.AddComponent<WbVehicleWheel> ();
        wbWheelColRR.componentPriority = 5;
        wbWheelColRR.functionGroup = WbVehicleFunctionGroup.DriveAndSound;
        wbWheelColRR.skidmarksWidth = 0.5f;
        wbWheelColRR.skidmarksOffset = 0;

        // Each anti-roll bar lives on its axis object and pairs the left and right WheelCollider
        // of that axis.
        WbVehicleAntiRollBar arbF = gWheelAxisF.AddComponent<WbVehicleAntiRollBar> ();
        arbF.functionGroup = WbVehicleFunctionGroup.DriveAndSound;
        arbF.wheelColL = gWheelColliderFL;
        arbF.wheelColR = gWheelColliderFR;

        WbVehicleAntiRollBar arbR = gWheelAxisR.AddComponent<WbVehicleAntiRollBar> ();
        arbR.functionGroup = WbVehicleFunctionGroup.DriveAndSound;
        arbR.wheelColL = gWheelColliderRL;
        arbR.wheelColR = gWheelColliderRR;

        // vehicleControl receives the WbVehicleWheel scripts, not the WheelColliders they sit
        // beside.
        vehicleControl.wheelFL = wbWheelColFL;
        vehicleControl.wheelFR = wbWheelColFR;
        vehicleControl.wheelRL = wbWheelColRL;
        vehicleControl.wheelRR = wbWheelColRR;

        // Assign wheelPRefabs
        vehicleVisual.wheelsParent = gWheelsCol.transform;
        vehicleVisual.pivotFL = gWheelPivotFL.transform;
        vehicleVisual.pivotFR = gWheelPivotFR.transform;
        vehicleVisual.pivotRL = gWheelPivotRL.transform;
        vehicleVisual.pivotRR = gWheelPivotRR.transform;

        vehicleVisual.meshFL = gMeshStubFL.transform;
        vehicleVisual.meshFR = gMeshStubFR.transform;
        vehicleVisual.meshRL = gMeshStubRL.transform;
        vehicleVisual.meshRR = gMeshStubRR.transform;
    }

    /// <summary>
    /// Loads a prefab from a fixed path under Assets and clones it at the origin with no rotation.
    /// Instantiate names the clone with a "(Clone)" suffix. If the asset is not found,
    /// LoadAssetAtPath returns null and Instantiate throws an ArgumentException.
    /// </summary>
    [MenuItem ("VehicleEditor/Samples/Add Mod Sample (Old little flatbed)", priority = 2)]
    public static void addTemplate () {
        string path = "Assets" + Path.DirectorySeparatorChar + "Prefabs" + Path.DirectorySeparatorChar + "wbOldLittleFlatbed.prefab";

        Object go = AssetDatabase.LoadAssetAtPath (path, typeof (GameObject));
        Object p = Object.Instantiate (go, Vector3.zero, Quaternion.identity) as GameObject;
    }

    /// <summary>
    /// Same load-and-clone pattern, for a prefab in the "#Sample Mods" folder.
    /// </summary>
    [MenuItem ("VehicleEditor/Samples/Add Mod Sample (Tower Crane)", priority = 2)]
    public static void addCrane () {
        string path = "Assets" + Path.DirectorySeparatorChar + "#Sample Mods" + Path.DirectorySeparatorChar + "Crane.prefab";
        Object go = AssetDatabase.LoadAssetAtPath (path, typeof (GameObject));
        Object p = Object.Instantiate (go, Vector3.zero, Quaternion.identity) as GameObject;
    }

    /// <summary>
    /// Same load-and-clone pattern, for a prefab in the "#Sample Mods" folder.
    /// </summary>
    [MenuItem ("VehicleEditor/Samples/Add Mod Sample (Concrete Mixer)", priority = 2)]
    public static void addConcreteMixer () {
        string path = "Assets" + Path.DirectorySeparatorChar + "#Sample Mods" + Path.DirectorySeparatorChar + "ConcreteMixer.prefab";

        Object go = AssetDatabase.LoadAssetAtPath (path, typeof (GameObject));
        Object p = Object.Instantiate (go, Vector3.zero, Quaternion.identity) as GameObject;
    }

    /// <summary>
    /// Same load-and-clone pattern, for a prefab in the "#Sample Mods" folder.
    /// </summary>
    [MenuItem ("VehicleEditor/Samples/Add Mod Sample (Excavator)", priority = 2)]
    public static void addExcavator () {
        string path = "Assets" + Path.DirectorySeparatorChar + "#Sample Mods" + Path.DirectorySeparatorChar + "Excavator.prefab";

        Object go = AssetDatabase.LoadAssetAtPath (path, typeof (GameObject));
        Object p = Object.Instantiate (go, Vector3.zero, Quaternion.identity) as GameObject;
    }

    /// <summary>
    /// Adds the sky prefab at most once per scene, then offers to switch on scene-view lighting.
    /// </summary>
    [MenuItem ("VehicleEditor/Add Sky", priority = 24)]
    public static void addSky () {
        string path = "Assets" + Path.DirectorySeparatorChar + "Shader" + Path.DirectorySeparatorChar + "Sky.prefab";

        var setupLux = FindObjectOfType<SetupLux> ();


        // A sky is added only while FindObjectOfType finds no active SetupLux in the loaded
        // scenes.
        if (setupLux == null) {
            var go = AssetDatabase.LoadAssetAtPath (path, typeof (GameObject));
            var p = Object.Instantiate (go, Vector3.zero, Quaternion.identity) as GameObject;
            // HideInHierarchy keeps the instance in the scene but leaves it out of the Hierarchy
            // window. For that reason the SetupLux lookup, not the hierarchy, is the way to see
            // whether a sky is present.
            p.hideFlags = HideFlags.HideInHierarchy;
        }


        // lastActiveSceneView is null while no scene view is open, so the lighting prompt can be
        // skipped entirely.
        if (SceneView.lastActiveSceneView != null) {
            if (!SceneView.lastActiveSceneView.m_SceneLighting) {
                if (EditorUtility.DisplayDialog ("Lighting", "Lighting is disabled in Editor. This results in dark textures. Do you want to enable light?", "Yes", "No")) {
                    // Answering "Yes" switches lighting on only in the most recently active scene
                    // view.
                    SceneView.lastActiveSceneView.m_SceneLighting = true;
                }
            }
        }
    }

    /// <summary>
    /// Checks the selected vehicle and, unless the user stops it, writes the export to a folder the
    /// user picks.
    /// </summary>
    [MenuItem ("VehicleEditor/Export Vehicle", priority = 35)]
    public static void export () {
        // The selection must be the object that holds WbVehicle itself; a child of the vehicle is
        // refused with the dialog at the end.
        if (Selection.activeGameObject != null && Selection.activeGameObject.GetComponent<WbVehicle> () != null) {
            bool hasErrors = WbModExporterEditor.CheckMod (Selection.activeGameObject, true, null);
            if (hasErrors) {
                int option = EditorUtility.DisplayDialogComplex ("Mod Error Check", "The mod you like to export contains errors." +
                "\nThis could lead to problems and wrong behaviour in the game." +
                                     "\n\nChoose one of the following options:", "Show Errors", "Continue Export", "Cancel");

                // DisplayDialogComplex returns 0, 1 or 2 for its first, second and third button.
                // Case 1, "Continue Export", matches no case and falls out of the switch, so the
                // export goes on.
                switch (option) {
                    // 0 Show Errors
                    case 0:
                        WbVehicleModCheckWindow.Open (Selection.activeGameObject.GetComponent<WbVehicle> ());
                        return;
                    // 1 continue Export
                    // 2 cancel
                    case 2:
                        return;
                }
            }

            // The folder offered is the last one chosen, or empty on the first run.
            string path = EditorPrefs.GetString ("WbVehicleEditorLastExportPath", string.Empty);

            string filepath = EditorUtility.SaveFolderPanel ("Select Folder to Save to", path, string.Empty);
            // SaveFolderPanel returns an empty string when the user cancels, which ends the
            // command here.
            if (filepath.Length > 0) {

                // The folder is stored before exporting, so it is remembered even when the export
                // then fails.
                EditorPrefs.SetString ("WbVehicleEditorLastExportPath", filepath);

                // An empty result means the export failed or was refused, and has told so.
                if (WbModExporterEditor.export (Selection.activeGameObject, filepath, true) != string.Empty) {
                    EditorUtility.DisplayDialog ("Export finished!", "Export finished successfully!", "Ok");
                }
            }
        } else {
            EditorUtility.DisplayDialog ("No Vehicle selected!", "Please select root Gameobject of vehicle where WbVehicle script is present!", "Ok");
        }
    }

    /// <summary>
    /// Publishes by running the same error check as export, exporting into a temporary folder, then
    /// opening WbModExporterWindow on the result.
    /// </summary>
    [MenuItem ("VehicleEditor/Publish to Steam", priority = 36)]
    public static void uploadToSteam () {
        // The implicit bool test on the component behaves like the "!= null" test in export,
        // because Unity objects convert to false when missing.
        if (Selection.activeGameObject != null && Selection.activeGameObject.GetComponent<WbVehicle> ()) {
            bool hasErrors = WbModExporterEditor.CheckMod (Selection.activeGameObject, true, null);
            if (hasErrors) {
                int option = EditorUtility.DisplayDialogComplex ("Mod Error Check", "The mod you like to upload contains errors." +
                "\nThis could lead to problems and wrong behaviour in the game." +
                                     "\n\nChoose one of the following options:", "Show Errors", "Continue Upload", "Cancel");

                switch (option) {
                    // 0 Show Errors
                    case 0:
                        WbVehicleModCheckWindow.Open (Selection.activeGameObject.GetComponent<WbVehicle> ());
                        return;
                    // 1 continue Export
                    // 2 cancel
                    case 2:
                        return;
                }
            }

            // Application.dataPath is the project's Assets folder. The path ends in a separator,
            // so a file name can be appended directly.
            string path = Application.dataPath + Path.DirectorySeparatorChar + "_Temp" + Path.DirectorySeparatorChar;
            if (!Directory.Exists (path)) {
                Directory.CreateDirectory (path);
            }
            try {
                var vehicle = Selection.activeGameObject.GetComponent<WbVehicle> ();
                var result = WbModExporterEditor.export (Selection.activeGameObject, path, true);

                if (result != string.Empty) {
                    // The export's return value is placed between the folder and the ".wbvm"
                    // extension. For a result "abc", the window opens <Assets>/_Temp/abc.wbvm. The
                    // vehicle's VehicleID is passed along with it.
                    WbModExporterWindow.open (path + result + ".wbvm", WbModExporterWindowModType.Vehicle, string.Empty, vehicle.VehicleID);
                }
            } catch (System.Exception e) {
                // The error is logged with its inner exception, then rethrown with a bare throw,
                // which keeps the original stack trace.
                Debug.LogError ("Error while exporting Vehicle: " + e.Message + " - " + e.InnerException);
                throw;
            }
        } else {
            EditorUtility.DisplayDialog ("No Vehicle selected!", "Please select root Gameobject of vehicle where WbVehicle script is present!", "Ok");
        }
    }

    [MenuItem ("VehicleEditor/Check Mod for Errors", priority = 47)]
    public static void CheckMod () {
        if (Selection.activeGameObject != null && Selection.activeGameObject.GetComponent<WbVehicle> ()) {
            WbModExporterEditor.CheckMod (Selection.activeGameObject, false, () => { WbVehicleModCheckWindow.Open (Selection.activeGameObject.GetComponent<WbVehicle> ()); });
        } else {
            EditorUtility.DisplayDialog ("No Vehicle selected!", "Please select root Gameobject of vehicle where WbVehicle script is present!", "Ok");
        }
    }

    [MenuItem ("VehicleEditor/Components List", priority = 58)]
    public static void componentsWindow () {
        WbVehicleComponentsEditor.openWindow ();
    }

    [MenuItem ("VehicleEditor/Show Documentation (English)", priority = 59)]
    public static void openDocu () {
        Application.OpenURL ("https://docs.example/vehicle-editor/documentation");
    }

    [MenuItem ("VehicleEditor/Check for Vehicle Editor Update", priority = 80)]
    public static void checkForUpdate () {
        WbEditorCoroutine.start (WbVehicleEditorUpdateChecker.checkForUpdate (true));
    }

    [MenuItem ("VehicleEditor/Changelog", priority = 80)]
    public static void changelog () {
        WbEditorCoroutine.start (WbVehicleEditorUpdateChecker.checkForUpdate (true));
    }

    [MenuItem ("VehicleEditor/Show Vehicle Editor Version", priority = 81)]
    public static void version () {
        EditorUtility.DisplayDialog ("Vehicle Editor Version", "Current Version is: " + WbVehicleEditorUpdateChecker.currentVersion, "Ok");
    }
}
