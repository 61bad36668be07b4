/*
 * Protobuf surrogate for Mesh that copies vertices, normals, tangents, the UV sets, 32-bit colors
 * and triangle indices out of a Mesh, then assigns them onto a new Mesh on the way back; the array
 * element types depend on the vector and color surrogates also being registered.
 */
using UnityEngine;
using ProtoBuf;
using ProtoBuf.Meta;

[ProtoContract]
public class SerializedMesh
{
	public SerializedMesh()
	{
		vertices = new Vector3[0];
		normals = new Vector3[0];
		tangents = new Vector4[0];
		uv1 = new Vector2[0];
		uv2 = new Vector2[0];
		uv = new Vector2[0];
		colors32 = new Color32[0];
		triangles = new int[0];
	}

	public SerializedMesh(Mesh mesh)
	{
		if(mesh == null)
		{
			// A null mesh leaves every array null rather than empty.
			return;
		}

		vertices = mesh.vertices;
		normals = mesh.normals;
		tangents = mesh.tangents;
		uv1 = mesh.uv1;
		uv2 = mesh.uv2;
		uv = mesh.uv;
		colors32 = mesh.colors32;
		triangles = mesh.triangles;
	}
	
	[ProtoMember(1)] public Vector3[] vertices { get; set; }
	[ProtoMember(2)] public Vector3[] normals { get; set; }
	[ProtoMember(3)] public Vector4[] tangents { get; set; }
	[ProtoMember(4)] public Vector2[] uv1 { get; set; }
	[ProtoMember(5)] public Vector2[] uv2 { get; set; }
	[ProtoMember(6)] public Color32[] colors32 { get; set; }
	[ProtoMember(7)] public int[] triangles { get; set; }
	/// <summary>
	/// uv has tag 8 even though it is declared next to uv2; readers go by tag.
	/// </summary>
	[ProtoMember(8)] public Vector2[] uv { get; set; }
	
	public static void AddToSerializer()
	{
		if(!RuntimeTypeModel.Default.CanSerialize(typeof(Mesh)))
		{
			RuntimeTypeModel.Default.Add(typeof(Mesh), true).SetSurrogate(typeof(SerializedMesh));
		}
	}
	
	public static implicit operator Mesh(SerializedMesh sm)
	{
		Mesh mesh = new Mesh();
		mesh.vertices = sm.vertices;
		mesh.normals = sm.normals;
		mesh.tangents = sm.tangents;
		mesh.uv1 = sm.uv1;
		mesh.uv2 = sm.uv2;
		mesh.uv = sm.uv;
		mesh.colors32 = sm.colors32;
		// Triangles are assigned last because Unity checks their indices against the vertex count
		// that is already set.
		mesh.triangles = sm.triangles;
		
		return mesh;
	}
	
	public static implicit operator SerializedMesh(Mesh mesh)
	{
		return new SerializedMesh(mesh);
	}
}
