/*
 * Texture entry holding the size, pixel data kept as a string, sampler settings, format and a
 * path; the Unity enums are written by name in XML and as numbers in protobuf.
 */
using ProtoBuf;
using System.Xml.Serialization;
using UnityEngine;

[XmlType("texture"), ProtoContract]
public class WbExportTextureDefinition
{
	public WbExportTextureDefinition()
	{

	}

	[XmlElement("resourceID"), ProtoMember(1)]
	public int resourceID;

	[XmlElement("name"), ProtoMember(2)]
	public string name = string.Empty;

	[XmlElement("width"), ProtoMember(3)]
	public int width;

	[XmlElement("height"), ProtoMember(4)]
	public int height;

	[XmlElement("data"), ProtoMember(5)]
	public string data = string.Empty;

	/// <summary>
	/// XmlSerializer matches enum member names, so renaming TextureWrapMode, FilterMode or
	/// TextureFormat members stops existing XML from loading.
	/// </summary>
	[XmlElement("wrapMode"), ProtoMember(6)]
	public TextureWrapMode wrapMode;

	[XmlElement("filterMode"), ProtoMember(7)]
	public FilterMode filterMode;

	[XmlElement("alphaIsTransparency"), ProtoMember(8)]
	public bool alphaIsTransparency;

	[XmlElement("anisoLevel"), ProtoMember(9)]
	public int anisoLevel;

	[XmlElement("mipMapBias"), ProtoMember(10)]
	public int mipMapBias;

	[XmlElement("format"), ProtoMember(11)]
	public TextureFormat format;

	[XmlElement("path"), ProtoMember(12)]
	public string path = string.Empty;
}
