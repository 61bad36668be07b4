/*
 * Describes a vehicle function as a category, a subcategory and a working height, serializable
 * both by Unity and by protobuf-net with member tags 1 to 3. The parameterless constructor serves
 * deserialization; the two-argument constructor derives the category from the subcategory.
 */
using UnityEngine;
using System;
using ProtoBuf;

[Serializable]
[ProtoContract]
public class WbVehicleFunction {
	
	/// <summary>
	/// Tag numbers identify fields in stored protobuf data, so changing or reusing one breaks
	/// reading data written before.
	/// </summary>
	[ProtoMember(1)]
	public WbVehicleFunctionCategory category;
	
	[ProtoMember(2)]
	public WbVehicleFunctionSubCategory subCategory;
	
	[ProtoMember(3)]
	public float workingHeight;
	
	public WbVehicleFunction() {
		
	}
	
	/// <summary>
	/// subCategory defaults to Any and workingHeight to 0, so new
	/// WbVehicleFunction(WbVehicleFunctionCategory.Hook) gives Hook, Any, 0.
	/// </summary>
	public WbVehicleFunction(WbVehicleFunctionCategory category, WbVehicleFunctionSubCategory subCategory = WbVehicleFunctionSubCategory.Any, float workingHeight = 0) {
		this.category = category;
		this.subCategory = subCategory;
		this.workingHeight = workingHeight;
	}
	
	public WbVehicleFunction(WbVehicleFunctionSubCategory subCategory, float workingHeight) {
		this.category = getMainFunctionCategory(subCategory);
		this.subCategory = subCategory;
		this.workingHeight = workingHeight;
	}
	
	private WbVehicleFunctionCategory getMainFunctionCategory(WbVehicleFunctionSubCategory subCategory) {
		// Every listed rank maps to its family, so Excavator_Rank2 gives Excavator; any
		// subcategory not listed, including Any, gives None.
		switch(subCategory) {
			case WbVehicleFunctionSubCategory.Hook_Rank1:
				return WbVehicleFunctionCategory.Hook;
			case WbVehicleFunctionSubCategory.Hook_Rank2:
				return WbVehicleFunctionCategory.Hook;
			case WbVehicleFunctionSubCategory.Hook_Rank3:
				return WbVehicleFunctionCategory.Hook;
			case WbVehicleFunctionSubCategory.Hook_Rank4:
				return WbVehicleFunctionCategory.Hook;
			case WbVehicleFunctionSubCategory.Excavator_Rank1:
				return WbVehicleFunctionCategory.Excavator;
			case WbVehicleFunctionSubCategory.Excavator_Rank2:
				return WbVehicleFunctionCategory.Excavator;
			case WbVehicleFunctionSubCategory.Excavator_Rank3:
				return WbVehicleFunctionCategory.Excavator;
			case WbVehicleFunctionSubCategory.TransportGoods_Rank1:
				return WbVehicleFunctionCategory.TransportGoods;
			case WbVehicleFunctionSubCategory.TransportGoods_Rank2:
				return WbVehicleFunctionCategory.TransportGoods;
			case WbVehicleFunctionSubCategory.TransportGoods_Rank3:
				return WbVehicleFunctionCategory.TransportGoods;
			default:
				return WbVehicleFunctionCategory.None;
		}		
	}
}
