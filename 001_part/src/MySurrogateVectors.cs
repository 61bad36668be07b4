using UnityEngine;
using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>
/// Surrogate that lets protobuf store a Unity Vector2 as two floats.
/// </summary>
[ProtoContract]
public class MyVector2
{
	public MyVector2()
	{
		x = 0;
		y = 0f;
	}

	public MyVector2(float x, float y)
	{
		this.x = x;
		this.y = y;
	}
	
	[ProtoMember(1)] public float x { get; set; }
	[ProtoMember(2)] public float y { get; set; }
	
	public static void AddToSerializer()
	{
		// Registers only once; a second call sees the type is already known and does nothing.
		if(!RuntimeTypeModel.Default.CanSerialize(typeof(Vector2)))
		{
			RuntimeTypeModel.Default.Add(typeof(Vector2), true).SetSurrogate(typeof(MyVector2));
		}
	}
	
	public static implicit operator Vector2(MyVector2 v)
	{
		return new Vector2(v.x, v.y);
	}

	public static implicit operator MyVector2(Vector2 v)
	{
		return new MyVector2(v.x, v.y);
	}
}

/// <summary>
/// Surrogate for Vector3 that keeps tag order x, y, z; changing the tags breaks stored files.
/// </summary>
[ProtoContract]
public class MyVector3
{
	public MyVector3()
	{
		x = 0;
		y = 0f;
		z = 0f;
	}

	public MyVector3(float x, float y, float z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}
	
	[ProtoMember(1)] public float x { get; set; }
	[ProtoMember(2)] public float y { get; set; }
	[ProtoMember(3)] public float z { get; set; }
	
	public static void AddToSerializer()
	{
		if(!RuntimeTypeModel.Default.CanSerialize(typeof(Vector3)))
		{
			RuntimeTypeModel.Default.Add(typeof(Vector3), true).SetSurrogate(typeof(MyVector3));
		}
	}
	
	/// <summary>
	/// Protobuf uses these conversions in both directions when reading and writing.
	/// </summary>
	public static implicit operator Vector3(MyVector3 v)
	{
		return new Vector3(v.x, v.y, v.z);
	}

	public static implicit operator MyVector3(Vector3 v)
	{
		return new MyVector3(v.x, v.y, v.z);
	}
}
