/*
 * One exported field whose content is a string value, a resourceID, a nested separate object or a
 * list, plus a parentID; value, resourceID and separateObject start as null, and both formats
 * leave out null members.
 */
using ProtoBuf;
using System.Xml.Serialization;

[XmlType("field"), ProtoContract]
public class WbExportFieldDefinition
{
	[XmlElement("name"), ProtoMember(1)]
	public string name = string.Empty;

	[XmlElement("value"), ProtoMember(2)]
	public string value = null;

	[XmlElement("resourceID"), ProtoMember(3)]
	public int? resourceID = null;

	[XmlElement("separateObject"), ProtoMember(4)]
	public WbExportSeparateObjectDefinition separateObject = null;

	[XmlElement("list"), ProtoMember(5)]
	public WbExportListDefinition list { get; set; }
	
	[XmlElement("parentID"), ProtoMember(6)]
	public string parentID = string.Empty;
}
