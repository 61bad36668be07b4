/*
 * Records a BoxCollider's size, its center and the layer of its GameObject for protobuf, and
 * rebuilds one by adding a new BoxCollider to a given GameObject and applying those values.
 */
using UnityEngine;
using ProtoBuf;

[ProtoContract]
public class SerializedBoxCollider
{
	public SerializedBoxCollider()
	{
		size = Vector3.zero;
		center = Vector3.zero;
		layer = LayerMask.NameToLayer("Default");
	}

	public SerializedBoxCollider(Vector3 size, Vector3 center, int layer)
	{
		this.size = size;
		this.center = center;
		this.layer = layer;
	}
	
	[ProtoMember(1)] public Vector3 size { get; set; }
	[ProtoMember(2)] public Vector3 center { get; set; }
	[ProtoMember(3)] public int layer { get; set; }

	public BoxCollider AddToGameObject(GameObject go, bool active = true)
	{
		BoxCollider bc = go.AddComponent<BoxCollider>();
		bc.enabled = active;
		bc.size = size;
		bc.center = center;
		// The layer is set on the whole GameObject, not only on the new collider.
		go.layer = layer;

		return bc;
	}

	public static implicit operator SerializedBoxCollider(BoxCollider v)
	{
		return new SerializedBoxCollider(v.size, v.center, v.gameObject.layer);
	}
}
