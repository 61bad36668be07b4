/*
 * Material entry that keeps the shader, the texture offset and scale, the pass count and the
 * render queue as strings, and refers to its texture by textureID.
 */
using System.Collections.Generic;
using ProtoBuf;
using System.Xml.Serialization;

[XmlType("material"), ProtoContract]
public class WbExportMaterialDefinition
{
	public WbExportMaterialDefinition()
	{

	}

	[XmlElement("resourceID"), ProtoMember(1)]
	public int resourceID;

	[XmlElement("name"), ProtoMember(2)]
	public string name = string.Empty;

	[XmlElement("shader"), ProtoMember(3)]
	public string shader = string.Empty;
	
	[XmlElement("mainTextureOffset"), ProtoMember(4)]
	public string mainTextureOffset = string.Empty;

	[XmlElement("mainTextureScale"), ProtoMember(5)]
	public string mainTextureScale = string.Empty;

	[XmlElement("passCount"), ProtoMember(6)]
	public string passCount = string.Empty;

	[XmlElement("renderQueue"), ProtoMember(7)]
	public string renderQueue = string.Empty;

	[XmlElement("textureID"), ProtoMember(8)]
	public string textureID = string.Empty;

	/// <summary>
	/// XmlElement on a list writes each property as a materialProperty element directly inside
	/// material, with no wrapper; the list starts empty, so a material without properties loads as
	/// an empty list, not null.
	/// </summary>
	[XmlElement("materialProperty"), ProtoMember(9)]
	public List<WbExportMaterialPropertyDefinition> properties = new List<WbExportMaterialPropertyDefinition>();
}
