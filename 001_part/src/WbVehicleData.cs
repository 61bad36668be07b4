/*
 * Describes one vehicle's metadata for saving and loading through two serializers: protobuf-net
 * reads the ProtoMember tags and XmlSerializer reads the XmlElement names. Both mappings sit on
 * the same members, so a rename or tag change must keep both in step. Protobuf matches fields by
 * tag number, not by declaration order, so changing a tag stops existing data from loading into
 * that member. The runtime texture is excluded, and only its string form is stored.
 */
using UnityEngine;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using System.Xml.Serialization;
using ProtoBuf;

[ProtoContract]
[XmlRoot("VehicleData")]
[System.Serializable]
public class WbVehicleData {
	/// <summary>
	/// Tag 1; the tags in this class are not in declaration order, so check for clashes before
	/// adding one.
	/// </summary>
	[ProtoMember(1, IsRequired = false)]
	[XmlElement("vehicleName")]
	public string vehicleName = "vehicleName";

	/// <summary>
	/// Empty public constructor; XmlSerializer needs a public parameterless constructor to create
	/// instances.
	/// </summary>
	public WbVehicleData() {
	}

	#region meta settings	

	/// <summary>
	/// Tag 15 although declared second; hidden in the inspector but still serialized.
	/// </summary>
	[ProtoMember(15, IsRequired = false), HideInInspector]
	[XmlElement("vehicleID")]
	public string vehicleID = "vehicleID";

	[ProtoMember(3, IsRequired = false)]
	[XmlElement("designer")]
	public string designer = "designer";

	[ProtoMember(4, IsRequired = false)]
	[XmlElement("vehicleTechName")]
	public string vehicleTechName = "techName";

	[ProtoMember(10, IsRequired = false)]
	[XmlElement("vehicleInfo")]
	public string vehicleInfo = string.Empty;

	[ProtoMember(5, IsRequired = false)]
	[XmlElement("vehicleCost")]
	public int vehicleCost = 100000;

	[ProtoMember(6, IsRequired = false)]
	[XmlElement("vehicleDeliveryCost")]
	public int vehicleDeliveryCost = 1000;

	/// <summary>
	/// IsRequired true makes protobuf-net write the value even when it equals the default.
	/// </summary>
	[ProtoMember(7, IsRequired = true), HideInInspector]
	[XmlElement("IsVehicle")]
	public bool IsVehicle = true;

	[ProtoMember(8, IsRequired = true)]
	[XmlElement("IsPurchasable")]
	public bool IsPurchasable = true;

	[ProtoMember(9, IsRequired = false)]
	[XmlElement("vehicleFunctions")]
	public List<WbVehicleFunction> vehicleFunctions = new List<WbVehicleFunction>();

	/// <summary>
	/// Auto-properties rather than fields, but tagged and serialized like the fields.
	/// </summary>
	[ProtoMember(11, IsRequired = false)]
	[XmlElement("boundsCenter")]
	public Vector3 boundsCenter {
		get;
		set;
	}

	[ProtoMember(12, IsRequired = false)]
	[XmlElement("boundsSize")]
	public Vector3 boundsSize {
		get;
		set;
	}

	[ProtoMember(13, IsRequired = false), HideInInspector]
	[XmlElement("vehiclePreviewName")]
	public string vehiclePreviewName = string.Empty;

	[ProtoMember(14, IsRequired = false), HideInInspector]
	[XmlElement("vehiclePreviewThumbnailName")]
	public string vehiclePreviewThumbnailName = string.Empty;

	[ProtoMember(16, IsRequired = true)]
	[XmlElement("isStatic")]
	public bool isStatic;

	[ProtoMember(17, IsRequired = true)]
	[XmlElement("vehicleSpawnType")]
	[HideInInspector]
	public WbVehicleSpawnType vehicleSpawnType;

	/// <summary>
	/// Tag 19 carries the image as a string; previewImage below holds the loaded texture.
	/// </summary>
	[ProtoMember(19, IsRequired = true)]
	[XmlElement("previewImage")]
	public string previewImageString = string.Empty;

	/// <summary>
	/// Excluded from XML and has no proto tag, so it must be rebuilt from previewImageString after
	/// loading.
	/// </summary>
	[XmlIgnore]
	public Texture2D previewImage;

	#endregion

}
