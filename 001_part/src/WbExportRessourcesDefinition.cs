/*
 * Container for all exported meshes, textures, materials and audio entries. Each list is written
 * as repeated mesh, texture, material or audio elements with no wrapper, and each starts empty, so
 * a missing section loads as an empty list.
 */
using System.Collections.Generic;
using ProtoBuf;
using System.Xml.Serialization;

[XmlType("ressource"), ProtoContract]
public class WbExportRessourcesDefinition
{
	public WbExportRessourcesDefinition()
	{

	}

	[XmlElement("mesh"), ProtoMember(1)]
	public List<WbExportMeshDefinition> meshes = new List<WbExportMeshDefinition>();

	[XmlElement("texture"), ProtoMember(2)]
	public List<WbExportTextureDefinition> textures = new List<WbExportTextureDefinition>();

	[XmlElement("material"), ProtoMember(3)]
	public List<WbExportMaterialDefinition> materials = new List<WbExportMaterialDefinition>();

	[XmlElement("audio"), ProtoMember(4)]
	public List<WbExportAudioClipDefinition> audio = new List<WbExportAudioClipDefinition>();
}
