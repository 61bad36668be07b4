/*
 * Mesh entry in which protobuf carries the mesh itself through the SerializedMesh surrogate, while
 * XML ignores the mesh and carries its vertex data as text fields instead.
 */
using ProtoBuf;
using System.Xml.Serialization;
using UnityEngine;

[XmlType("mesh"), ProtoContract]
public class WbExportMeshDefinition
{
	public WbExportMeshDefinition()
	{

	}

	[XmlElement("name"), ProtoMember(1)]
	public string name = string.Empty;

	[XmlElement("resourceID"), ProtoMember(2)]
	public int resourceID;

	[XmlIgnore, ProtoMember(3)]
	public Mesh meshData;

	/// <summary>
	/// This field and the text fields after it have no ProtoMember, so binary output leaves them
	/// out.
	/// </summary>
	[XmlElement("colors")]
	public string colors = string.Empty;

	[XmlElement("vertices")]
	public string vertices = string.Empty;

	[XmlElement("triangles")]
	public string triangles = string.Empty;

	[XmlElement("uv")]
	public string uv = string.Empty;

	[XmlElement("uv1")]
	public string uv1 = string.Empty;

	[XmlElement("uv2")]
	public string uv2 = string.Empty;

	[XmlElement("tangents")]
	public string tangents = string.Empty;

	[XmlElement("normals")]
	public string normals = string.Empty;
}
