/*
 * One material property given as name, value and type strings, with an optional resourceID that
 * both formats leave out when it is null.
 */
using ProtoBuf;
using System.Xml.Serialization;

[XmlType("materialProperty"), ProtoContract]
public class WbExportMaterialPropertyDefinition
{
	public WbExportMaterialPropertyDefinition()
	{

	}

	[XmlElement("name"), ProtoMember(1)]
	public string name = string.Empty;

	[XmlElement("value"), ProtoMember(2)]
	public string value = string.Empty;

	[XmlElement("type"), ProtoMember(3)]
	public string type = string.Empty;
	
	[XmlElement("resourceID"), ProtoMember(4)]
	public int? resourceID = null;
}
