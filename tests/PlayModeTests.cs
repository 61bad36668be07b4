/*
 * Drives vehicle components through play mode. Each test builds a scene with host command strings,
 * sets the inspector fields directly from C#, then asks the host to "play N" frames. It then
 * checks transforms, colliders, renderers and shared tables. The three static helpers fetch a
 * component by scene path, compare vectors within a distance of 0.01, and read the points a
 * LineRenderer holds through reflection. The host, its scene and its log come from ProjectTest and
 * are used by every test.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// Job 18: play mode from the host. The scene is built with host commands, the fields a modder would
// set in the inspector are set from C#, then the host plays frames.
public class PlayModeTests : ProjectTest {
	/// <summary>
	/// Looks the object up by path and returns its component of type T, or null when the object has
	/// none; the visibility test relies on that null.
	/// </summary>
	static T get<T>(string path) where T : Component { return Host.find(path).GetComponent<T>(); }
	/// <summary>
	/// Passes when the two vectors are less than 0.01 apart, so small errors from rotations and
	/// curve evaluation don't fail the check; the message names both values.
	/// </summary>
	static void near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", got " + actual); }
	/// <summary>
	/// Reads the renderer's non-public "positions" field, so tests can check the exact points a
	/// component wrote.
	/// </summary>
	static Vector3[] points(LineRenderer line) { return (Vector3[])typeof(LineRenderer).GetField("positions", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(line); }
	// A model with two blend shapes, animated at 10 per second (5 frames end to end).
	SkinnedMeshRenderer blendShapes(WbBlendshapeComponent shape) {
		// Writes a one-triangle OBJ that also declares two blend shapes, then assigns it as the
		// renderer's shared mesh through the inspector.
		System.IO.File.WriteAllText("Assets/lid.obj", "v 0 0 0\nv 1 0 0\nv 0 1 0\nf 1 2 3\nblendshape open\nblendshape wide\n");
		host("inspect shape SkinnedMeshRenderer", "set 'Shared Mesh' Assets/lid.obj");
		var skinned = shape.GetComponent<SkinnedMeshRenderer>();
		shape.skinnedMeshRenderer = skinned;
		// The curve maps states 0 to 1 onto weights 0 to 100, so a state of 0.4 gives weight 40;
		// init is called by hand once renderer, curve and speed are set.
		shape.animationCurve = AnimationCurve.Linear(0f, 0f, 1f, 100f);
		shape.animationSpeed = 10f;
		shape.init();
		return skinned;
	}

	/// <summary>
	/// Hooks components run in play: joint setup, rope points in local space, fill plane scale and
	/// position, reparenting of vehicle parts, and the trailer frame's collider and active
	/// switches.
	/// </summary>
	[Fact]
	public void componentHooksRunInPlayMode() {
		host("create truck", "add truck WbVehicle", "create truck/driving",
			"create truck/link", "add truck/link Rigidbody", "add truck/link WbJointComponent",
			"create truck/rope", "add truck/rope LineRenderer", "add truck/rope WbRopeLinerenderer", "create truck/rope/end",
			"create truck/fill", "add truck/fill WbFillPlaneComponent",
			"create truck/parts", "add truck/parts WbVehicleComponentRoot", "create truck/parts/arm", "add truck/parts/arm WbMovementComponent",
			"create truck/parts/nested", "add truck/parts/nested WbVehicleComponentRoot",
			"create truck/frame", "add truck/frame WbTrailerFrameComponent", "create truck/frame/wall", "add truck/frame/wall BoxCollider");

		var joint = get<WbJointComponent>("truck/link");
		joint.centerOfMass = new Vector3(0f, -0.5f, 1f);

		var rope = get<WbRopeLinerenderer>("truck/rope");
		rope.lineRenderer = get<LineRenderer>("truck/rope");
		rope.ropePoints = new[] { rope.transform, Host.find("truck/rope/end").transform };
		// The rope sits at (0,1,0) turned 90 degrees about Y, and its end is 5 further along world
		// Z. Since the line is not in world space, that offset (0,0,5) becomes (-5,0,0) in the
		// rope's own frame, as checked below.
		rope.transform.position = new Vector3(0f, 1f, 0f);
		rope.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		Host.find("truck/rope/end").transform.position = new Vector3(0f, 1f, 5f);

		// At fillState 0.5 the X scale is halfway from 0.5 to 1 (0.75) and the Z scale halfway
		// from 0 to 2 (1). The Y position is halfway along 0..2 (1) and the Z position halfway
		// along -1..1 (0).
		var fill = get<WbFillPlaneComponent>("truck/fill");
		fill.scaleXCurve = AnimationCurve.Linear(0f, 0.5f, 1f, 1f);
		fill.scaleYCurve = AnimationCurve.Linear(0f, 1f, 1f, 1f);
		fill.scaleZCurve = AnimationCurve.Linear(0f, 0f, 1f, 2f);
		fill.yPosBorders = new Vector2(0f, 2f);
		fill.zPosBorders = new Vector2(-1f, 1f);
		fill.fillState = 0.5f;

		var parts = get<WbVehicleComponentRoot>("truck/parts");
		var truck = get<WbVehicle>("truck");
		truck.drivingParent = Host.find("truck/driving").transform;
		truck.fillPlaneComponents = new[] { fill };

		// Three frames let the components run their setup before anything is checked; the host's
		// reply reports the frames it played.
		Assert.Contains("played 3 frames", host("play 3"));

		// The joint component uses the ConfigurableJoint on its own object, sets
		// position-and-rotation projection with 0.05 limits, and copies its centerOfMass to the
		// Rigidbody.
		ConfigurableJoint configurable = get<ConfigurableJoint>("truck/link");
		Assert.Same(configurable, joint.connectingJoint);
		Assert.Equal(JointProjectionMode.PositionAndRotation, configurable.projectionMode);
		Assert.Equal(0.05f, configurable.projectionDistance);
		Assert.Equal(0.05f, configurable.projectionAngle);
		Assert.Equal(joint.centerOfMass, get<Rigidbody>("truck/link").centerOfMass);

		LineRenderer line = get<LineRenderer>("truck/rope");
		Assert.False(line.useWorldSpace);
		near(Vector3.zero, points(line)[0]);
		near(new Vector3(-5f, 0f, 0f), points(line)[1]);
		// Moving the end 2 straight above the rope needs one more frame for the points to be
		// rewritten; a vertical offset is unchanged by the yaw, giving (0,2,0).
		Host.find("truck/rope/end").transform.position = new Vector3(0f, 3f, 0f);
		host("play 1");
		near(new Vector3(0f, 2f, 0f), points(line)[1]);

		near(new Vector3(0.75f, 1f, 1f), fill.transform.localScale);
		near(new Vector3(0f, 1f, 0f), fill.transform.localPosition);
		// Setting FillState on the vehicle updates its listed fill plane at once, with no frame
		// played: at 1 the curves give scale (1,1,2) and the borders' upper ends give position
		// (0,2,1).
		truck.FillState = 1f;
		near(new Vector3(1f, 1f, 2f), fill.transform.localScale);
		near(new Vector3(0f, 2f, 1f), fill.transform.localPosition);

		// Play linked the root to its vehicle. parentComponents moves the movement component under
		// drivingParent while the nested root stays under parts; unparentComponents moves it back,
		// leaving driving empty.
		Assert.Same(truck, parts.vehicle);
		parts.parentComponents();
		Assert.Equal("driving", Host.find("truck/driving/arm").transform.parent.name);
		Assert.NotNull(Host.find("truck/parts/nested"));
		parts.unparentComponents();
		Assert.Equal(0, Host.find("truck/driving").transform.childCount);
		Host.find("truck/parts/arm");

		// enableFrameCollider switches the colliders below the frame, and enableFrame(false)
		// deactivates the frame's own GameObject.
		var frame = get<WbTrailerFrameComponent>("truck/frame");
		frame.enableFrameCollider(false);
		Assert.False(get<BoxCollider>("truck/frame/wall").enabled);
		frame.enableFrameCollider(true);
		Assert.True(get<BoxCollider>("truck/frame/wall").enabled);
		frame.enableFrame(false);
		Assert.False(frame.gameObject.activeSelf);
	}

	/// <summary>
	/// Startup and render messages: the cargo load body, connection point children, tie-down paths
	/// that hit a box, the shadow distance the camera puts back, and visibility tracking.
	/// </summary>
	[Fact]
	public void unityMessagesRunInPlayMode() {
		host("create cargo", "add cargo WbCargoObject", "create cargo/load", "create cargo/points", "create cargo/tie",
			"create cargo/tie/start", "add cargo/tie/start LineRenderer", "create cargo/tie/end", "create cargo/box", "add cargo/box BoxCollider",
			"create camera", "add camera Camera", "add camera WbCameraIgnoreShadow",
			"create seen", "add seen MeshRenderer", "add seen WbIsObjectVisible", "create unseen", "add unseen WbIsObjectVisible");
		var cargo = get<WbCargoObject>("cargo");
		cargo.fillAmount = 12f;

		// Fields a prefab brings are in place before Awake/OnEnable, which run when the object wakes.
		GameObject load = Host.find("cargo/load"), pointsObject = Host.find("cargo/points"), tie = Host.find("cargo/tie");
		foreach (GameObject go in new[] { load, pointsObject, tie }) go.SetActive(false);
		load.AddComponent<WbCargoLoadComponent>().cargoObj = cargo;
		var connection = pointsObject.AddComponent<WbCargoConnectionPoints>();
		// The points are local to the points object, which sits at (0,5,0), so the second one
		// lands at (-1,5,2) in world space.
		connection.connectionPoints = new List<Vector3> { new Vector3(1f, 0f, 0f), new Vector3(-1f, 0f, 2f) };
		pointsObject.transform.position = new Vector3(0f, 5f, 0f);
		var tiedown = tie.AddComponent<wbCargoTiedown>();
		Transform start = Host.find("cargo/tie/start").transform, end = Host.find("cargo/tie/end").transform;
		// One fixation pair runs from the tie's start child to an end child 4 along X. The start's
		// renderer gets four vertices: two ends and two box hits. With the box at (2,1,0) and the
		// default unit size, its faces lie at x 1.5 and 2.5.
		tiedown.fixPoints = new[] { new wbCargoTiedown.WbCargoFixationPoint { StartFix = start, EndFix = end } };
		end.localPosition = new Vector3(4f, 0f, 0f);
		get<LineRenderer>("cargo/tie/start").SetVertexCount(4);
		get<BoxCollider>("cargo/box").transform.position = new Vector3(2f, 1f, 0f);

		// Reactivating the objects runs their startup with every field already set; two frames
		// then let the rest run, and no error may be reported.
		foreach (GameObject go in new[] { load, pointsObject, tie }) go.SetActive(true);
		string output = host("play 2");
		Assert.DoesNotContain("Error", output);

		// The load component gives its object a Rigidbody that is kinematic, has no gravity and
		// almost no mass, and copies the cargo's fillAmount of 12 into fillQuantity.
		Rigidbody body = load.GetComponent<Rigidbody>();
		Assert.True(body.isKinematic && !body.useGravity && body.mass < 0.001f);
		Assert.Equal(12f, load.GetComponent<WbCargoLoadComponent>().fillQuantity);

		// Each connection point becomes a child transform of the points object, and the first one
		// carries a LineRenderer that starts disabled.
		Assert.Equal(2, connection.points.Length);
		near(new Vector3(-1f, 5f, 2f), connection.points[1].position);
		Assert.Same(pointsObject.transform, connection.points[0].parent);
		LineRenderer rope = connection.points[0].GetComponent<LineRenderer>();
		Assert.False(rope.enabled);

		// Rays across at 1 above the fix points hit the cargo box 1.5 from each end.
		Vector3[] tied = points(get<LineRenderer>("cargo/tie/start"));
		near(Vector3.zero, tied[0]);
		near(new Vector3(1.5f, 1.1f, 0f), tied[1]);
		near(new Vector3(2.5f, 1.1f, 0f), tied[2]);
		near(new Vector3(4f, 0f, 0f), tied[3]);

		// The camera's render puts back the quality saved in Awake, over a change made since.
		float shadows = QualitySettings.shadowDistance;
		QualitySettings.shadowDistance = 80f;
		host("play 1");
		Assert.Equal(shadows, QualitySettings.shadowDistance);

		// The unseen object has no renderer, and after play its WbIsObjectVisible is gone, so the
		// lookup returns null.
		Assert.Null(get<WbIsObjectVisible>("unseen"));
		var seen = get<WbIsObjectVisible>("seen");
		Assert.True(seen.IsVisibleByCamera);
		// With the only camera disabled, nothing renders the seen object on the next frame and the
		// flag turns false.
		get<Camera>("camera").enabled = false;
		host("play 1");
		Assert.False(seen.IsVisibleByCamera);
	}

	/// <summary>
	/// The switch, ramp and hook blocker follow the rotation component's realInternalState downward
	/// and back upward, and the hook's HitGround is checked at each step.
	/// </summary>
	[Fact]
	public void collidersAndGroundFollowTheStateBothWays() {
		host("create boom", "add boom WbVehicle", "add boom WbRotationComponent", "add boom WbSwitchColliderComponent", "add boom WbRampColliderComponent", "add boom WbHookBlockingComponent", "add boom WbHookMovementComponent",
			"create boom/low", "add boom/low BoxCollider", "create boom/high", "add boom/high BoxCollider", "create boom/ramp", "add boom/ramp BoxCollider");
		var boom = get<WbRotationComponent>("boom");
		var switcher = get<WbSwitchColliderComponent>("boom");
		BoxCollider low = get<BoxCollider>("boom/low"), high = get<BoxCollider>("boom/high"), rampCollider = get<BoxCollider>("boom/ramp");
		// The switch and the ramp watch the same rotation component; the hook blocker uses it as
		// the hook's movement parent.
		switcher.component = boom; switcher.stateOne = new Collider[] { low }; switcher.stateTwo = new Collider[] { high };
		var ramp = get<WbRampColliderComponent>("boom");
		ramp.rotaComp = boom; ramp.collider = rampCollider;
		var blocking = get<WbHookBlockingComponent>("boom");
		var hook = get<WbHookMovementComponent>("boom");
		blocking.hookMovementComponent = hook; blocking.movementParent = boom;
		boom.componentChain = new List<WbMovementComponent> { boom };

		// Above the switch value from the start: stateTwo stays; the ramp is solid unless setTrigger.
		boom.realInternalState = 0.95f;
		host("play 1");
		Assert.True(!low.enabled && high.enabled && rampCollider.enabled && !rampCollider.isTrigger);
		Assert.False(hook.HitGround);
		// Dropping to 0.1 swaps to the low collider. With isAddedCollisionBottom set on the
		// chain's only component, the hook reports HitGround.
		boom.realInternalState = 0.1f;
		boom.isAddedCollisionBottom = true;
		host("play 1");
		Assert.True(low.enabled && !high.enabled);
		Assert.False(rampCollider.isTrigger);
		Assert.True(hook.HitGround);
		// setTrigger turns the ramp collider into a trigger while the state is low.
		ramp.setTrigger = true;
		host("play 1");
		Assert.True(rampCollider.isTrigger);
		// Back above the switch value with an empty chain: the high collider returns, the ramp is
		// solid though setTrigger is still set, and HitGround stays true.
		boom.realInternalState = 0.91f;
		boom.componentChain.Clear();
		host("play 1");
		Assert.True(!low.enabled && high.enabled && !rampCollider.isTrigger);
		Assert.True(hook.HitGround);
	}

	/// <summary>
	/// Per the helper's comment, one frame moves the state a fifth of the way, so each frame
	/// changes the weights by 20.
	/// </summary>
	[Fact]
	public void blendShapesToggleBetweenTheEnds() {
		host("create shape", "add shape SkinnedMeshRenderer", "add shape WbBlendshapeComponent", "create shape/pos", "add shape/pos MeshRenderer");
		var shape = get<WbBlendshapeComponent>("shape");
		SkinnedMeshRenderer skinned = blendShapes(shape);
		shape.xPositive = get<MeshRenderer>("shape/pos");
		shape.ColliderPos = Host.find("shape/pos");
		shape.hidePos = true;
		shape.toggleBlendshape();   // the first toggle heads to the end
		host("play 2");
		// Two frames from 0 reach 0.4 on the curve, which is weight 40.
		Assert.Equal(40f, skinned.GetBlendShapeWeight(1), 2);
		// setBlendshape(true) keeps heading to the end; four more frames would pass 1, so the
		// weight stops at 100 and the positive renderer shows.
		shape.setBlendshape(true);
		host("play 4");
		Assert.Equal(100f, skinned.GetBlendShapeWeight(0));
		Assert.True(shape.xPositive.enabled);
		// Toggling back reaches 0 within six frames; with hidePos set, both the positive renderer
		// and the collider object are hidden at that end.
		shape.toggleBlendshape();
		host("play 6");
		Assert.Equal(0f, skinned.GetBlendShapeWeight(0));
		Assert.False(shape.xPositive.enabled || shape.ColliderPos.activeSelf);
		// Three frames up give 60. Toggling midway turns around from there, so one frame later the
		// weight is 40.
		shape.toggleBlendshape();
		host("play 3");
		Assert.Equal(60f, skinned.GetBlendShapeWeight(0), 2);
		shape.toggleBlendshape();   // turns back midway
		host("play 1");
		Assert.Equal(40f, skinned.GetBlendShapeWeight(0), 2);

		// A component with no SkinnedMeshRenderer logs this message from init, and a later frame
		// raises no exception.
		var bare = new GameObject("bare").AddComponent<WbBlendshapeComponent>();
		bare.init();
		Assert.Contains("SkinnendMeshRenderer not found", log.ToString());
		Assert.DoesNotContain("Exception", host("play 1"));
	}

	/// <summary>
	/// Input definitions are built from a component's button fields, with rules for copying keys,
	/// and the blocked-input table is shared by one vehicle's components.
	/// </summary>
	[Fact]
	public void inputDefinitionsAndBlockingBetweenComponents() {
		host("create truck", "add truck WbVehicle", "create truck/arm", "add truck/arm WbMovementComponent", "create truck/hook", "add truck/hook WbHookMovementComponent");
		var arm = get<WbMovementComponent>("truck/arm");
		var hook = get<WbHookMovementComponent>("truck/hook");
		arm.buttonRightName = "armRight"; arm.buttonRightDefaultKey = "D"; arm.buttonLeftName = "armLeft"; arm.buttonLeftDefaultKey = "A";
		arm.functionGroup = WbVehicleFunctionGroup.Function;
		// initInputDefinitions makes the right button's definition first and the left second. Each
		// uses the name as descriptionID and the component's function group.
		arm.initInputDefinitions();
		Assert.Equal(new[] { "armRight", "armLeft" }, System.Array.ConvertAll(arm.inputDefinitions, d => d.descriptionID));
		Assert.Equal(WbVehicleFunctionGroup.Function, arm.inputDefinitions[1].functionGroup);
		WbInputDefinition left = arm.inputDefinitions[1];
		// setActiveKeysFromDefault copies the default key into the primary key.
		left.setActiveKeysFromDefault();
		Assert.Equal("A", left.keyCodeP);
		// setKeys copies only the primary and secondary keys from the given definition; the
		// default key and function group stay as they were.
		left.setKeys(new WbInputDefinition { keyCodeP = "J", keyCodeS = "K", defaultKeyCodeP = "X", functionGroup = WbVehicleFunctionGroup.Drive });
		Assert.Equal(new[] { "J", "K", "A" }, new[] { left.keyCodeP, left.keyCodeS, left.defaultKeyCodeP });
		Assert.Equal(WbVehicleFunctionGroup.Function, left.functionGroup);

		// Set up in play, every component shares its vehicle's table of blocked inputs.
		host("play 1");
		var vehicle = get<WbVehicle>("truck");
		Assert.False(hook.isInputBlocked("armRight"));
		// Blocks are kept per component. Arm's second block adds nothing, so after arm frees once,
		// hook's block still holds, and the input is free only when hook frees it too. A plain
		// count of blocks would leave it blocked after two frees.
		arm.blockInput("armRight");
		arm.blockInput("armRight");
		hook.blockInput("armRight");
		Assert.True(hook.isInputBlocked("armRight"));
		arm.freeInput("armRight");
		Assert.True(arm.isInputBlocked("armRight"));
		hook.freeInput("armRight");
		Assert.False(arm.isInputBlocked("armRight"));
		// clearAllBlockedInputs called on one component also clears entries made by others,
		// leaving the vehicle's table empty.
		hook.blockInput("hookDown");
		arm.clearAllBlockedInputs();
		Assert.False(hook.isInputBlocked("hookDown"));
		Assert.Empty(vehicle.blockedInputs);
	}

	[Fact]
	public void rotateWithKeepsTheLinkageClosed() {
		// Four-bar linkage: C (the component, its forward along C-D) and B are pivots on the frame, A moves
		// about B; C must turn D so that D-A keeps its length. C is made at the scene root and inspected
		// there, then moved under the frame.
		host("create frame", "add frame WbVehicle", "create C", "add C WbRotateWithComponent", "create C/D", "create frame/B", "create frame/A", "inspect C WbRotateWithComponent");
		var rotate = get<WbRotateWithComponent>("C");
		Transform a = Host.find("frame/A").transform, b = Host.find("frame/B").transform, d = Host.find("C/D").transform;
		// B and A sit 2 apart along the frame's Y. C is pitched -90 so its forward points up and D
		// lands 2 above C, making C-D equal and parallel to B-A with C at the origin.
		b.localPosition = new Vector3(0f, 0f, 2f);
		a.localPosition = new Vector3(0f, 2f, 2f);
		rotate.transform.rotation = Quaternion.Euler(-90f, 0f, 0f);
		d.localPosition = new Vector3(0f, 0f, 2f);
		rotate.A = a; rotate.B = b; rotate.D = d;
		// SetInitialDirection is called again after C moves under the frame, so the setup play
		// uses is the one made under its new parent.
		rotate.SetInitialDirection();
		Assert.DoesNotContain("Ref CB", host("tree"));
		rotate.transform.parent = Host.find("frame").transform;
		rotate.SetInitialDirection();
		// A swings about B by each angle around X; after one frame D-C must equal A-B, so the
		// linkage stays a parallelogram.
		foreach (float angle in new[] { 45f, -20f }) {
			a.position = b.position + Quaternion.Euler(angle, 0f, 0f) * new Vector3(0f, 2f, 0f);
			host("play 1");
			near(a.position - b.position, d.position - rotate.transform.position);
		}

		// A rotate-with component on a root object has no parent: play logs the message and
		// properSetup turns false.
		host("create loose", "add loose WbVehicle", "add loose WbRotateWithComponent");
		Assert.Contains("no parent transform", host("play 1"));
		Assert.False(get<WbRotateWithComponent>("loose").properSetup);
	}

	[Fact]
	public void lookAtBlocksAxesAddsOffsetOrFollowsACurve() {
		host("create turret", "add turret WbLookAtComponent", "add turret WbMovementComponent", "create target");
		var look = get<WbLookAtComponent>("turret");
		look.target = Host.find("target").transform;
		// With the target at (10,10,0) and the turret at the origin, forward points 45 degrees up
		// toward X, which is (0.707,0.707,0).
		look.target.position = new Vector3(10f, 10f, 0f);
		host("play 1");
		near(new Vector3(0.707f, 0.707f, 0f), look.transform.forward);
		look.blockAxis = new Vector3(1f, 0f, 1f);   // drops the yaw
		host("play 1");
		// Without the yaw only the 45 degree pitch remains, so forward tilts up along Z.
		near(new Vector3(0f, 0.707f, 0.707f), look.transform.forward);
		look.blockAxis = Vector3.one;
		look.useOffset = true;
		// A yaw offset of -90 is added to the look rotation, and the expected forward is plain +Z.
		look.offset = new Vector3(0f, -90f, 0f);
		host("play 1");
		near(Vector3.forward, look.transform.forward);

		// In curve mode the rotation comes from aniCurve at the target component's
		// realInternalState: 0.5 on a 0..60 curve gives 30 on local X.
		look.useCurve = true;
		look.targetComponent = get<WbMovementComponent>("turret");
		look.targetComponent.realInternalState = 0.5f;
		look.aniCurve = AnimationCurve.Linear(0f, 0f, 1f, 60f);
		host("play 1");
		near(new Vector3(30f, 0f, 0f), look.transform.localEulerAngles);
		// horizontal puts the curve value on local Y, so 0.25 gives 15, while X keeps the 30 from
		// the frame before.
		look.horizontal = true;
		look.targetComponent.realInternalState = 0.25f;
		host("play 1");
		near(new Vector3(30f, 15f, 0f), look.transform.localEulerAngles);
	}
}
