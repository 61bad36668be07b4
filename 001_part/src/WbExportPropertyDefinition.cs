/*
 * One exported property with the same element names and tags as the field definition; its value
 * defaults to an empty string instead of null, so it is still written when unset.
 */
using ProtoBuf;
using System.Xml.Serialization;

[XmlType("property"), ProtoContract]
public class WbExportPropertyDefinition
{
	public WbExportPropertyDefinition()
	{
    }

	[XmlElement("name"), ProtoMember(1)]
	public string name = string.Empty;

	[XmlElement("value"), ProtoMember(2)]
	public string value = string.Empty;

	[XmlElement("resourceID"), ProtoMember(3)]
	public int? resourceID = null;

	[XmlElement("separateObject"), ProtoMember(4)]
	public WbExportSeparateObjectDefinition separateObject = null;

	[XmlElement("list"), ProtoMember(5)]
	public WbExportListDefinition list { get; set; }

	[XmlElement("parentID"), ProtoMember(6)]
	public string parentID = string.Empty;
}
