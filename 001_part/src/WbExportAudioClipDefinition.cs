/*
 * Audio resource entry in which name and resourceID appear in both XML and protobuf, while the
 * clip itself, converted through the MyAudioClip surrogate, and the format are written only to
 * protobuf.
 */
using ProtoBuf;
using System.Xml.Serialization;
using UnityEngine;

[XmlType("audioClip"), ProtoContract]
public class WbExportAudioClipDefinition
{
	public WbExportAudioClipDefinition()
	{

	}

	[XmlElement("name"), ProtoMember(1)]
	public string name = string.Empty;

	[XmlElement("resourceID"), ProtoMember(2)]
	public int resourceID;

	[XmlIgnore, ProtoMember(3)]
	public AudioClip audioClip;

	[XmlIgnore, ProtoMember(4)]
	public string format = string.Empty;
}
