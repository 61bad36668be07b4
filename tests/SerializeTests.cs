/*
 * Round-trip tests for WbSerializeManager. A sample object holding Unity vectors, a quaternion, a
 * colour and a mesh is saved as both text and binary and read back from each. Empty and missing
 * input is checked, and a header-and-body file has its header rewritten while its body must
 * survive.
 */
using System.IO;
using ProtoBuf;
using UnityEngine;
using Xunit;

/// <summary>
/// Tags 1 to 7 fix each field's slot in the protobuf encoding, so renumbering one makes existing
/// binary files load into the wrong field.
/// </summary>
[ProtoContract]
public class SampleData {
	[ProtoMember(1)] public Vector2 v2;
	[ProtoMember(2)] public Vector3 v3;
	[ProtoMember(3)] public Vector4 v4;
	[ProtoMember(4)] public Quaternion rotation;
	[ProtoMember(5)] public Color32 tint;
	[ProtoMember(6)] public Mesh mesh;
	[ProtoMember(7)] public string title = "";
}

public class SerializeTests : ProjectTest {
	static SampleData sample() {
		var mesh = new Mesh();
		// Unity rejects triangle indices beyond the vertex count, so vertices are assigned before
		// triangles.
		mesh.vertices = new[] { Vector3.zero, Vector3.up, Vector3.right };
		mesh.uv = new[] { Vector2.zero, Vector2.up, Vector2.right };
		mesh.triangles = new[] { 0, 1, 2 };
		return new SampleData { v2 = new Vector2(1.5f, -2f), v3 = new Vector3(1f, 2f, 3.25f), v4 = new Vector4(4f, 3f, 2f, 1f),
			rotation = Quaternion.Euler(10f, 20f, 30f), tint = new Color32(10, 20, 30, 40), mesh = mesh, title = "truck" };
	}

	[Fact]
	public void savesAsTextAndBinaryAndReadsBothBack() {
		SampleData data = sample();
		// The test expects one call with method Both to leave a .wbb binary file beside the .xml
		// file.
		WbSerializeManager.Serialize(data, "sample.xml", false, WbSerializeMethod.Both);
		Assert.True(File.Exists("sample.xml") && File.Exists("sample.wbb"));
		foreach (SampleData back in new[] { WbSerializeManager.Deserialize<SampleData>("sample.xml"), WbSerializeManager.Deserialize<SampleData>("sample.wbb", true) }) {
			Assert.Equal(data.v2, back.v2);
			Assert.Equal(data.v3, back.v3);
			Assert.Equal(data.v4, back.v4);
			// Unity's Quaternion == allows a small tolerance, so values that differ slightly after
			// the text round-trip still pass.
			Assert.True(data.rotation == back.rotation);
			Assert.Equal(data.tint.a, back.tint.a);
			Assert.Equal(data.tint.g, back.tint.g);
			Assert.Equal(data.mesh.vertices, back.mesh.vertices);
			Assert.Equal(data.mesh.uv, back.mesh.uv);
			Assert.Equal(new[] { 0, 1, 2 }, back.mesh.triangles);
			Assert.Equal("truck", back.title);
		}
	}

	[Fact]
	public void emptyStreamGivesNewInstanceAndMissingFileGivesDefault() {
		// An empty stream still yields a new object, while a missing file yields null and logs an
		// error.
		Assert.NotNull(WbSerializeManager.Deserialize<SampleData>(new MemoryStream()));
		Assert.Null(WbSerializeManager.Deserialize<SampleData>("missing.xml"));
		Assert.Contains("Error while de-serializing", log.ToString());
	}

	[Fact]
	public void headerAndBodyFileKeepsEachPart() {
		WbSerializeManager.Serialize(new SampleData { title = "head" }, sample(), "pair.bin");
		// Only the header is rewritten, and the body assertions below check it was kept.
		WbSerializeManager.SerializeHeader<SampleData, SampleData>(new SampleData { title = "new head" }, "pair.bin");
		Assert.Equal("new head", WbSerializeManager.DeserializeHeader<SampleData>("pair.bin").title);
		SampleData body = WbSerializeManager.DeserializeBody<SampleData>("pair.bin");
		Assert.Equal("truck", body.title);
		Assert.Equal(new Vector3(1f, 2f, 3.25f), body.v3);
	}
}
