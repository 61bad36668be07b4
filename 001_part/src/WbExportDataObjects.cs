/*
 * Data classes that describe an exported object hierarchy, serializable both as XML and with
 * protobuf-net. The top-level definition holds a list of object definitions and a shared resources
 * block. Each object definition carries its components, and each component or separate object
 * holds lists of property and field definitions. Objects refer to one another by their string id
 * and parentID, and the importer resolves those ids once all objects exist.
 */
using UnityEngine;

using System.Collections.Generic;
using ProtoBuf;
using System.Xml.Serialization;

#region Components
[XmlRootAttribute("gameObjects")]
[ProtoContract]
public class WbExportGameObjectsDefinition {
  [XmlElementAttribute("gameObject")]
  [ProtoMember(1)]
  public List<WbExportGameObjectDefinition> gameObjects = new List<WbExportGameObjectDefinition>();

  [XmlElementAttribute("resources")]
  [ProtoMember(2)]
  public WbExportRessourcesDefinition resources= new WbExportRessourcesDefinition();
}

[XmlTypeAttribute("object")]
[ProtoContract]
public class WbExportGameObjectDefinition {
  [XmlElementAttribute("id")]
  [ProtoMember(1)]
  public string id = string.Empty;
  [XmlElementAttribute("name")]
  [ProtoMember(2)]
  public string name = string.Empty;
  [XmlElementAttribute("component")]
  [ProtoMember(3)]
  public List<WbExportComponentDefinition> components = new List<WbExportComponentDefinition>();
  /// <summary>
  /// The importer treats any non-null value here, true or false, as marking the root object.
  /// </summary>
  [XmlElementAttribute("root")]
  [ProtoMember(4, IsRequired = true)]
  public bool? isRoot;
  [XmlElementAttribute("layer")]
  [ProtoMember(5)]
  public int layer;
  [XmlElementAttribute("tag")]
  [ProtoMember(6)]
  public string tag = string.Empty;
  [XmlElementAttribute("particle")]
  [ProtoMember(7)]
  public bool hasParticleSystem;
  /// <summary>
  /// Set on objects that are not created but found by name inside an instantiated particle-system
  /// prefab; parentID then holds that prefab object's id.
  /// </summary>
  [XmlElementAttribute("childOfParticleSystem")]
  [ProtoMember(8)]
  public bool childOfParticleSystem;
  [XmlElementAttribute("parentID")]
  [ProtoMember(9)]
  public string parentID = string.Empty;

}

[ProtoContract]
[XmlTypeAttribute("component")]
public class WbExportComponentDefinition {
  [XmlElementAttribute("type")]
  [ProtoMember(1)]
  public string type = string.Empty;

  [XmlElementAttribute("property")]
  [ProtoMember(2)]
  public List<WbExportPropertyDefinition> properties = new List<WbExportPropertyDefinition>();
  [XmlElementAttribute("field")]
  [ProtoMember(3)]
  public List<WbExportFieldDefinition> fields = new List<WbExportFieldDefinition>();
}

/// <summary>
/// Same shape as a component definition, used for list elements that are plain objects rather than
/// components; the importer pairs them with the list's existing elements by index.
/// </summary>
[XmlTypeAttribute("separateObject")]
[ProtoContract]
public class WbExportSeparateObjectDefinition {
  [XmlElementAttribute("type")]
  [ProtoMember(1)]
  public string type = string.Empty;
  [XmlElementAttribute("property")]
  [ProtoMember(2)]
  public List<WbExportPropertyDefinition> properties = new List<WbExportPropertyDefinition>();
  [XmlElementAttribute("field")]
  [ProtoMember(3)]
  public List<WbExportFieldDefinition> fields = new List<WbExportFieldDefinition>();
}
#endregion
