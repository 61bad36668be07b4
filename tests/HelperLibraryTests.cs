/*
 * Checks the project's helper libraries against hand-worked results: rounding and curve functions,
 * per-axis vector and transform angles, vector and quaternion extensions, bounds, mesh and texture
 * helpers, layer mask and hierarchy helpers, collection, string and stream helpers, the wheel
 * friction tables, the cached raycast and the mapping of function categories. Each test builds the
 * GameObjects, meshes and textures it needs and asserts on return values and on the objects it
 * made.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Job 19: the helper libraries give right results, grouped by purpose.
public class HelperLibraryTests : ProjectTest {
	/// <summary>
	/// InRange includes both ends, so a result exactly the tolerance away still passes.
	/// </summary>
	static void near(float expected, float actual, float tolerance = 0.01f) { Assert.InRange(actual, expected - tolerance, expected + tolerance); }
	/// <summary>
	/// Compares the length of the difference, so the 0.01 limit holds for the whole vector, not per
	/// component.
	/// </summary>
	static void near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", got " + actual); }

	[Fact]
	public void mathRoundsCurvesAndMeasuresAngles() {
		// Halves round toward positive infinity: 2.5 gives 3 and -2.5 gives -2, where Math.Round's
		// default half-to-even would give 2 for 2.5.
		Assert.Equal(3, WbMath.RoundToInt(2.5f));
		Assert.Equal(-2, WbMath.RoundToInt(-2.5f));
		near(1.23f, WbMath.Round(1.234f, 2), 0.0001f);
		// The curve is expected to be 0.5 at 0.5 and 0.011 at 0. With steepness 9 and the flag
		// set, its value at 1 must match that 0.011, and SigmoidReverse must undo Sigmoid to
		// within 0.001.
		near(0.5f, WbMath.Functions.Sigmoid(0.5f));
		near(0.011f, WbMath.Functions.Sigmoid(0f), 0.001f);
		near(0.011f, WbMath.Functions.Sigmoid(1f, 9f, true), 0.001f);
		near(0.3f, WbMath.Functions.SigmoidReverse(WbMath.Functions.Sigmoid(0.3f)), 0.001f);

		Assert.Equal(new Vector3(2f, -6f, 12f), WbMath.Vector3Math.Multiply(new Vector3(1f, 2f, 3f), new Vector3(2f, -3f, 4f)));
		Assert.Equal(new Vector3(0.5f, -1f, 2f), WbMath.Vector3Math.Divide(new Vector3(1f, 2f, 8f), new Vector3(2f, -2f, 4f)));
		// A zero anywhere in the divisor gives back the dividend in all three components: (1,2,8)
		// over (2,0,4) stays (1,2,8) rather than having x and z halved.
		Assert.Equal(new Vector3(1f, 2f, 8f), WbMath.Vector3Math.Divide(new Vector3(1f, 2f, 8f), new Vector3(2f, 0f, 4f)));
		// The sign follows the turn: forward to right is +90, right to forward is -90.
		near(90f, WbMath.Vector3Math.SignedAngle(Vector3.forward, Vector3.right));
		near(-90f, WbMath.Vector3Math.SignedAngle(Vector3.right, Vector3.forward));
		// The axis argument drops that component first: without x, (5,0,1) and (-5,1,0) become
		// (0,0,1) and (0,1,0), 90 degrees apart; without y both vectors of the next pair become
		// (1,0,0); the dot product without z is 1*1 + 2*1 = 3.
		near(90f, WbMath.Vector3Math.Angle(new Vector3(5f, 0f, 1f), new Vector3(-5f, 1f, 0f), WbAxis.X));
		near(0f, WbMath.Vector3Math.Angle(new Vector3(1f, 5f, 0f), new Vector3(1f, -5f, 0f), WbAxis.Y));
		Assert.Equal(3f, WbMath.Vector3Math.Dot(new Vector3(1f, 2f, 9f), new Vector3(1f, 1f, 9f), WbAxis.Z));
		Assert.Equal(new Vector3(1f, 0f, 3f), WbMath.Vector3Math.ProjectOnPlane(new Vector3(1f, 2f, 3f), Vector3.up));

		// The angle between two transforms per axis, beyond 90 degrees too.
		var a = new GameObject("a").transform;
		var b = new GameObject("b").transform;
		// For the x turn, 120 and -120 lie past the point where Unity's eulerAngles would fold an
		// x turn of 120 into (60, 180, 180); each call must still give the signed angle about its
		// axis.
		foreach (float angle in new[] { 30f, 120f, -120f }) {
			b.rotation = Quaternion.Euler(angle, 0f, 0f);
			near(angle, WbMath.Vector3Math.Angle(a, b, WbAxis.X).x);
			b.rotation = Quaternion.Euler(0f, angle, 0f);
			near(angle, WbMath.Vector3Math.Angle(a, b, WbAxis.Y).y);
			b.rotation = Quaternion.Euler(0f, 0f, angle);
			// Without an axis all three angles come back at once; only z is checked, as b turns
			// about z alone here.
			Vector3 all = WbMath.Vector3Math.Angle(a, b);
			near(angle, all.z);
		}
	}

	[Fact]
	public void vectorAndQuaternionExtensionsKeepTheirParts() {
		var v = new Vector3(1f, 2f, 3f);
		// Every call starts from the same (1,2,3), so each helper returns a new vector and v keeps
		// its value.
		Assert.Equal(new Vector3(2f, 4f, 6f), v.add(1f, 2f, 3f));
		Assert.Equal(new Vector3(2f, 2f, 3f), v.addToX(1f));
		Assert.Equal(new Vector3(1f, 3f, 3f), v.addToY(1f));
		Assert.Equal(new Vector3(1f, 2f, 4f), v.addToZ(1f));
		Assert.Equal(new Vector3(0f, 2f, 3f), v.xCleared());
		Assert.Equal(new Vector3(1f, 0f, 3f), v.yCleared());
		Assert.Equal(new Vector3(1f, 2f, 0f), v.zCleared());
		Assert.False(v.IsNaN());
		Assert.True(new Vector3(1f, float.NaN, 0f).IsNaN());

		// A child's local rotation from its world rotation and its parent's, as the Transform holds it.
		var parent = new GameObject("parent").transform;
		var child = new GameObject("child").transform;
		child.parent = parent;
		parent.rotation = Quaternion.Euler(0f, 90f, 0f);
		child.localRotation = Quaternion.Euler(30f, 0f, 0f);
		// The two conversions run in opposite directions; both are checked against the Transform's
		// own values with Quaternion ==.
		Assert.True(child.localRotation == child.rotation.getLocalRotation(parent.rotation));
		Assert.True(child.rotation == child.localRotation.getWorldRotation(parent.rotation));
		// Only the turn about y is kept: Euler(20,40,10) becomes a pure 40-degree yaw.
		near(new Vector3(0f, 40f, 0f), Quaternion.Euler(20f, 40f, 10f).xzCleared().eulerAngles);
	}

	[Fact]
	public void boundsMeshAndTextureHelpers() {
		var bounds = new Bounds(new Vector3(0f, 0f, 10f), new Vector3(2f, 2f, 2f));
		// The box spans 9..11 in z and -1..1 in x and y, so each of the 8 distinct corners lies 1
		// from the centre in every axis, and squaring each offset component gives (1,1,1).
		Vector3[] corners = bounds.GetWorldPoints();
		Assert.Equal(8, corners.Distinct().Count());
		Assert.All(corners, c => Assert.Equal(new Vector3(1f, 1f, 1f), Vector3.Scale(c - bounds.center, c - bounds.center)));
		Assert.False(bounds.HasZeroVolume());
		// A box 0.001 thick already counts as having no volume.
		Assert.True(new Bounds(Vector3.zero, new Vector3(2f, 0.001f, 2f)).HasZeroVolume());

		Camera camera = new GameObject("camera").AddComponent<Camera>();
		Rect rect = bounds.GetScreenRect(camera);
		near(Screen.width / 2f, rect.center.x, 1f);
		near(Screen.height / 2f, rect.center.y, 1f);
		Assert.InRange(rect.width, 100f, 200f);
		camera.transform.position = new Vector3(10f, 0f, 0f);   // the box now lies partly left of the view
		rect = bounds.GetScreenRect(camera);
		// Moved 10 to the right, the camera sees the box off to its left; the rect is cut at the
		// screen edge, with xMin exactly 1 and xMax left of the centre.
		Assert.Equal(1f, rect.xMin);
		Assert.InRange(rect.xMax, 50f, Screen.width / 2f);

		// Two triangles of a quad, each with its own copy of the shared edge.
		var mesh = new Mesh();
		mesh.vertices = new[] { Vector3.zero, Vector3.up, Vector3.right, new Vector3(0.001f, 1f, 0f), Vector3.right, Vector3.one };
		mesh.triangles = new[] { 0, 1, 2, 3, 5, 4 };
		// With tolerance 0.01, vertex 3 (0.001 from vertex 1) joins 1 and vertex 4 joins 2; the
		// survivors 0, 1, 2 and 5 are renumbered 0..3, so the second triangle (3,5,4) becomes
		// (1,3,2).
		mesh.WeldVerteces(0.01f);
		Assert.Equal(4, mesh.vertexCount);
		Assert.Equal(new[] { 0, 1, 2, 1, 3, 2 }, mesh.triangles);
		mesh.vertices = new[] { Vector3.zero, Vector3.up, Vector3.right, new Vector3(0.001f, 1f, 0f), Vector3.right, Vector3.one };
		mesh.triangles = new[] { 0, 1, 2, 3, 5, 4 };
		// The fast variant must give the same result even with a tolerance ten times below the
		// 0.001 gap between vertices 1 and 3.
		mesh.WeldVertecesFast(0.0001f);
		Assert.Equal(4, mesh.vertexCount);
		Assert.Equal(new[] { 0, 1, 2, 1, 3, 2 }, mesh.triangles);

		var tex = new Texture2D(6, 5);
		tex.SetPixels(Enumerable.Repeat(Color.green, 30).ToArray());
		tex.SetPixel(3, 2, Color.blue);
		Texture2D copy = tex.Copy();
		Assert.Equal(Color.blue, copy.GetPixel(3, 2));
		// The outline is two pixels wide on every side: of the 6 by 5 texture only columns 2 and 3
		// of row 2 stay, keeping green at (2,2) and the blue at (3,2).
		copy.DrawOutline(Color.red);
		for (int y = 0; y < 5; y++) for (int x = 0; x < 6; x++)
			Assert.Equal(x < 2 || y < 2 || x > 3 || y > 2 ? Color.red : x == 3 ? Color.blue : Color.green, copy.GetPixel(x, y));
	}

	[Fact]
	public void layerMaskGameObjectAndTransformHelpers() {
		int vehicleParts = LayerMask.NameToLayer("VehicleParts"), shovel = LayerMask.NameToLayer("ShovelLayer");
		// Default is layer 0, so its bit is 1; the mask is 1 plus the VehicleParts bit.
		LayerMask mask = WbLayerMaskExtension.NamesToMask("Default", "VehicleParts");
		Assert.Equal(1 | 1 << vehicleParts, mask.value);
		// The add and remove helpers return new masks and leave mask as it was: the removal below
		// still starts from Default and VehicleParts, and removing ShovelLayer, which mask never
		// held, leaves just Default.
		Assert.Equal(1 | 1 << vehicleParts | 1 << shovel, mask.AddToMask("ShovelLayer").value);
		Assert.Equal(1, mask.RemoveFromMask("VehicleParts", "ShovelLayer").value);
		Assert.Equal(~mask.value, mask.Inverse().value);
		Assert.Equal("Default, VehicleParts", mask.MaskToString());
		var root = new GameObject("root");
		var child = new GameObject("child");
		child.transform.parent = root.transform;
		child.layer = vehicleParts;
		// A mask of bit 1 alone holds only Default, so the child on VehicleParts is outside it.
		Assert.False(((LayerMask)1).ContainsObject(child));
		Assert.True(mask.ContainsCollider(child.AddComponent<BoxCollider>()));

		root.SetLayerRecursive("ShovelLayer");
		Assert.Equal(shovel, child.layer);
		MeshRenderer own = root.AddComponent<MeshRenderer>(), childs = child.AddComponent<MeshRenderer>();
		Assert.Equal(new Renderer[] { own, childs }, root.GetRenderers());
		// The child's system is added first, yet the root's comes first in the result: the order
		// follows the hierarchy, not creation.
		ParticleSystem p1 = child.AddComponent<ParticleSystem>(), p0 = root.AddComponent<ParticleSystem>();
		Assert.Equal(new[] { p0, p1 }, root.GetParticleSystems());
		Assert.True(root.HasComponentOfType<BoxCollider>());
		Assert.False(child.HasComponentOfType<Rigidbody>());
		Camera c0 = root.AddComponent<Camera>(), c1 = child.AddComponent<Camera>();
		root.DisableBehaviours<Camera>();
		Assert.False(c0.enabled || c1.enabled);
		Rigidbody body = child.GetOrAddComponent<Rigidbody>();
		Assert.Same(body, child.GetOrAddComponent<Rigidbody>());
		root.SetStaticRecursively(true);
		Assert.True(child.isStatic);

		var other = new GameObject("other").transform;
		other.position = new Vector3(1f, 2f, 3f);
		other.rotation = Quaternion.Euler(0f, 45f, 0f);
		child.transform.localScale = Vector3.one * 3f;
		// The child moves under other onto its position and rotation, and its scale of 3 goes back
		// to one.
		child.transform.SetParentAndReset(other);
		Assert.Equal(other.position, child.transform.position);
		Assert.True(other.rotation == child.transform.rotation);
		Assert.Equal(Vector3.one, child.transform.localScale);
		// Reset works in world space: the child, still under other at (1,2,3), ends at the world
		// origin with identity rotation, and stays a child, since DestroyChildren below destroys
		// it too.
		child.transform.Reset();
		near(Vector3.zero, child.transform.position);
		Assert.True(Quaternion.identity == child.transform.rotation);
		new GameObject("a").transform.parent = other;
		// The children are gone at once, and the destroyed child compares equal to null as a Unity
		// object does.
		other.DestroyChildren(true);
		Assert.Equal(0, other.childCount);
		Assert.True(child == null);
	}

	[Fact]
	public void listStringAndStreamHelpers() {
		var list = new System.Collections.Generic.List<int> { 1 };
		Assert.False(list.AddIfNotContained(1));
		Assert.True(list.AddIfNotContained(2));
		Assert.Equal(new[] { 1, 2 }, list);
		int[] array = new int[3];
		Assert.Same(array, array.SetAllValues(7));
		Assert.Equal(new[] { 7, 7, 7 }, array);
		Assert.True("Excavator_Rank2".ContainsIgnoreCase("rank"));
		Assert.False("Excavator".ContainsIgnoreCase("hook"));

		// 40000 bytes whose values cycle through 0..255; all must come back in order.
		byte[] data = Enumerable.Range(0, 40000).Select(i => (byte)i).ToArray();
		Assert.Equal(data, new MemoryStream(data).ConvertToByteArray());
		Assert.Equal(new byte[] { 1, 2, 3 }, new byte[] { 1 }.Combine(new byte[] { 2, 3 }));
		Assert.Equal(new byte[] { 1, 2, 3, 4 }, new byte[] { 1 }.Combine(new byte[0], new byte[] { 2, 3, 4 }));
	}

	[Fact]
	public void wheelFrictionSlopeAndValueAreInverse() {
		// Both tables hold 50 entries; the checks read entry i as the value at slope 50*(i+1),
		// scaled by the third argument: slope 25 gives half of entry 0, 125 the mean of entries 1
		// and 2, and 3000, past the last entry at 2500, gives entry 49.
		foreach (float[] table in new[] { WbVehicleWheelFriction.mcForward, WbVehicleWheelFriction.mcSideways }) {
			Assert.Equal(50, table.Length);
			near(table[0] / 2f, WbVehicleWheelFriction.getValue(table, 25f, 1f), 0.0001f);
			near(table[1] * 2f, WbVehicleWheelFriction.getValue(table, 100f, 2f), 0.0001f);
			near((table[1] + table[2]) / 2f, WbVehicleWheelFriction.getValue(table, 125f, 1f), 0.0001f);
			near(table[49], WbVehicleWheelFriction.getValue(table, 3000f, 1f), 0.0001f);
			// getSlope undoes getValue at the same scale to within 0.05, and a value of 100 at
			// scale 1 comes back as the top slope, 2500.
			foreach (float slope in new[] { 10f, 50f, 75f, 120f, 1234f, 2499f })
				near(slope, WbVehicleWheelFriction.getSlope(table, 1.5f, WbVehicleWheelFriction.getValue(table, slope, 1.5f)), 0.05f);
			near(2500f, WbVehicleWheelFriction.getSlope(table, 1f, 100f));
		}
		// Grip above drift: the spline from the grip point (slip 1) rises over it before falling to the drift point.
		float grip = WbVehicleWheelFriction.getValue(WbVehicleWheelFriction.mcForward, 1000f, 1f);
		// The peak must lie strictly between slips 1 and 1.5 and at most 20 percent above grip.
		Vector2 peak = WbVehicleWheelFriction.getPeakValue(WbVehicleWheelFriction.mcForward, 1000f, 0.5f, 400f);
		Assert.InRange(peak.x, 1.01f, 1.49f);
		Assert.InRange(peak.y, grip + 0.01f, grip * 1.2f);
	}

	[Fact]
	public void raycastKeepsTheLastColliderAndFallsBackToTheScene() {
		var near1 = new GameObject("near").AddComponent<BoxCollider>();
		near1.transform.position = new Vector3(0f, 0f, 5f);
		near1.gameObject.AddComponent<Rigidbody>();
		var far = new GameObject("far").AddComponent<BoxCollider>();
		far.transform.position = new Vector3(0f, 0f, 9f);
		far.gameObject.layer = LayerMask.NameToLayer("VehicleParts");

		var ray = new WbRaycast();
		// The direction is three units long, yet the hit lies 4.5 away at the face half a unit
		// before near's centre at z 5, so only its direction counts; the generic Fire also fetches
		// near's Rigidbody.
		Assert.True(ray.Fire<Rigidbody>(Vector3.zero, Vector3.forward * 3f, 20f));
		Assert.Same(near1, ray.hit.collider);
		near(4.5f, ray.hit.distance);
		Assert.True(ray.hasComponent);
		Assert.Same(near1.rigidbody, ray.getComponent<Rigidbody>());
		// A mask without the near one's layer still hits the cached collider first.
		Assert.True(ray.Fire(Vector3.zero, Vector3.forward, 20f, 1 << far.gameObject.layer));
		Assert.Same(near1, ray.hit.collider);
		// From inside the cached collider the ray does not see it and finds the next one.
		Assert.True(ray.Fire(new Vector3(0f, 0f, 5f), Vector3.forward, 20f));
		Assert.Same(far, ray.hit.collider);
		// With the cache cleared the mask decides: only far is hit, and far has no Rigidbody, so
		// no component is found.
		ray.Reset();
		Assert.True(ray.Fire<Rigidbody>(Vector3.zero, Vector3.forward, 20f, 1 << far.gameObject.layer));
		Assert.Same(far, ray.hit.collider);
		Assert.False(ray.hasComponent);
		Assert.Null(ray.component);
		// Nothing lies straight up, and a ray of length 2 stops short of near's face at 4.5.
		Assert.False(ray.Fire(Vector3.zero, Vector3.up, 20f));
		Assert.False(ray.Fire(Vector3.zero, Vector3.forward, 2f));
	}

	[Fact]
	public void functionSubCategoriesMapToTheirMainCategory() {
		// Every rank of a subcategory maps to its main category, and Any maps to None.
		Assert.Equal(WbVehicleFunctionCategory.Hook, new WbVehicleFunction(WbVehicleFunctionSubCategory.Hook_Rank4, 2f).category);
		Assert.Equal(WbVehicleFunctionCategory.Hook, new WbVehicleFunction(WbVehicleFunctionSubCategory.Hook_Rank1, 2f).category);
		Assert.Equal(WbVehicleFunctionCategory.Excavator, new WbVehicleFunction(WbVehicleFunctionSubCategory.Excavator_Rank3, 0f).category);
		Assert.Equal(WbVehicleFunctionCategory.TransportGoods, new WbVehicleFunction(WbVehicleFunctionSubCategory.TransportGoods_Rank2, 0f).category);
		Assert.Equal(WbVehicleFunctionCategory.None, new WbVehicleFunction(WbVehicleFunctionSubCategory.Any, 0f).category);
	}
}
