/*
 * Typed list of string values and separate objects; each item is written as its own repeated
 * element, with no wrapper element around the list.
 */
using System.Collections.Generic;
using ProtoBuf;
using System.Xml.Serialization;

[XmlType("list"), ProtoContract]
public class WbExportListDefinition
{
	public WbExportListDefinition()
	{

	}

	[XmlElement("type"), ProtoMember(1)]
	public string type = string.Empty;

	[XmlElement("value"), ProtoMember(2)]
	public List<string> values = new List<string>();

	[XmlElement("seperateObject"), ProtoMember(3)]
	public List<WbExportSeparateObjectDefinition> seperateObjects;
}
