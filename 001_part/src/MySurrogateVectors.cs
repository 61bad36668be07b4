/*
 * Lets protobuf-net write Unity's Vector2, Vector3, Vector4, Quaternion, Color32 and AudioClip by
 * pairing each one with a surrogate class of tagged properties. Each surrogate's AddToSerializer
 * registers the Unity type on RuntimeTypeModel.Default with SetSurrogate. From then on
 * protobuf-net converts through the two implicit operators: Unity value to surrogate when writing,
 * and surrogate back to Unity value when reading. Registration must happen before any object
 * holding these types is serialized or deserialized. Each method skips its type when the default
 * model already reports it can serialize it, so calling it again does nothing.
 */
using UnityEngine;
using ProtoBuf;
using ProtoBuf.Meta;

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
	
	/// <summary>
	/// The tag numbers, not the order of declaration, fix the wire layout, so renumbering them
	/// makes data written earlier load into the wrong components.
	/// </summary>
	[ProtoMember(1)] public float x { get; set; }
	[ProtoMember(2)] public float y { get; set; }
	
	public static void AddToSerializer()
	{
		// Registration is skipped when the default model already handles Vector2, so a second call
		// does not try to add the type again.
		if(!RuntimeTypeModel.Default.CanSerialize(typeof(Vector2)))
		{
			RuntimeTypeModel.Default.Add(typeof(Vector2), true).SetSurrogate(typeof(MyVector2));
		}
	}
	
	/// <summary>
	/// Called by protobuf-net after it reads a MyVector2; the components are copied unchanged.
	/// </summary>
	public static implicit operator Vector2(MyVector2 v)
	{
		return new Vector2(v.x, v.y);
	}

	public static implicit operator MyVector2(Vector2 v)
	{
		return new MyVector2(v.x, v.y);
	}
}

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
	
	public static implicit operator Vector3(MyVector3 v)
	{
		return new Vector3(v.x, v.y, v.z);
	}

	public static implicit operator MyVector3(Vector3 v)
	{
		return new MyVector3(v.x, v.y, v.z);
	}
}


/// <summary>
/// Surrogate for Vector4 with tags x, y, z, w in that order.
/// </summary>
[ProtoContract]
public class MyVector4
{
	public MyVector4()
	{
		x = 0f;
		y = 0f;
		z = 0f;
		w = 0f;
	}

	public MyVector4(float x, float y, float z, float w)
	{
		this.x = x;
		this.y = y;
		this.z = z;
		this.w = w;
	}
	
	[ProtoMember(1)] public float x { get; set; }
	[ProtoMember(2)] public float y { get; set; }
	[ProtoMember(3)] public float z { get; set; }
	[ProtoMember(4)] public float w { get; set; }
	
	public static void AddToSerializer()
	{
		if(!RuntimeTypeModel.Default.CanSerialize(typeof(Vector4)))
		{
			RuntimeTypeModel.Default.Add(typeof(Vector4), true).SetSurrogate(typeof(MyVector4));
		}
	}
	
	public static implicit operator Vector4(MyVector4 v)
	{
		return new Vector4(v.x, v.y, v.z, v.w);
	}

	public static implicit operator MyVector4(Vector4 v)
	{
		return new MyVector4(v.x, v.y, v.z, v.w);
	}
}

/// <summary>
/// Surrogate for Quaternion that stores the four components as they are, without normalizing.
/// </summary>
[ProtoContract]
public class MyQuaternion
{
	public MyQuaternion()
	{
		x = 0f;
		y = 0f;
		z = 0f;
		w = 0f;
	}

	public MyQuaternion(float x, float y, float z, float w)
	{
		this.x = x;
		this.y = y;
		this.z = z;
		this.w = w;
	}
	
	[ProtoMember(1)] public float x { get; set; }
	[ProtoMember(2)] public float y { get; set; }
	[ProtoMember(3)] public float z { get; set; }
	[ProtoMember(4)] public float w { get; set; }
	
	public static void AddToSerializer()
	{
		if(!RuntimeTypeModel.Default.CanSerialize(typeof(Quaternion)))
		{
			RuntimeTypeModel.Default.Add(typeof(Quaternion), true).SetSurrogate(typeof(MyQuaternion));
		}
	}
	
	public static implicit operator Quaternion(MyQuaternion q)
	{
		return new Quaternion(q.x, q.y, q.z, q.w);
	}

	public static implicit operator MyQuaternion(Quaternion q)
	{
		return new MyQuaternion(q.x, q.y, q.z, q.w);
	}
}

/// <summary>
/// Surrogate for Color32 with one byte per channel, tags r, g, b, a in that order.
/// </summary>
[ProtoContract]
public class MyColor32
{
	public MyColor32()
	{
		r = 0;
		g = 0;
		b = 0;
		a = 0;
	}

	public MyColor32(byte r, byte g, byte b, byte a)
	{
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}
	
	[ProtoMember(1)] public byte r { get; set; }
	[ProtoMember(2)] public byte g { get; set; }
	[ProtoMember(3)] public byte b { get; set; }
	[ProtoMember(4)] public byte a { get; set; }
	
	public static void AddToSerializer()
	{
		if(!RuntimeTypeModel.Default.CanSerialize(typeof(Color32)))
		{
			RuntimeTypeModel.Default.Add(typeof(Color32), true).SetSurrogate(typeof(MyColor32));
		}
	}
	
	public static implicit operator Color32(MyColor32 c)
	{
		return new Color32(c.r, c.g, c.b, c.a);
	}

	public static implicit operator MyColor32(Color32 c)
	{
		return new MyColor32(c.r, c.g, c.b, c.a);
	}
}

/// <summary>
/// Surrogate for an AudioClip: name, channel count, frequency and the interleaved sample data, so
/// the clip is rebuilt with the same sound. A null clip stays null.
/// </summary>
[ProtoContract]
public class MyAudioClip
{
	public MyAudioClip()
	{
		name = string.Empty;
		channels = 1;
		frequency = 44100;
		// Empty rather than null, since protobuf appends the stored samples to this array.
		samples = new float[0];
	}

	/// <summary>
	/// The buffer holds samples per channel times channels because GetData fills interleaved data
	/// for all channels from offset 0; for example, a stereo clip of 1000 samples gives 2000
	/// floats.
	/// </summary>
	public MyAudioClip(AudioClip clip)
	{
		name = clip.name;
		channels = clip.channels;
		frequency = clip.frequency;
		samples = new float[clip.samples * clip.channels];
		clip.GetData(samples, 0);
	}
	
	[ProtoMember(1)] public string name { get; set; }
	[ProtoMember(2)] public int channels { get; set; }
	[ProtoMember(3)] public int frequency { get; set; }
	[ProtoMember(4)] public float[] samples { get; set; }
	
	public static void AddToSerializer()
	{
		if(!RuntimeTypeModel.Default.CanSerialize(typeof(AudioClip)))
		{
			RuntimeTypeModel.Default.Add(typeof(AudioClip), true).SetSurrogate(typeof(MyAudioClip));
		}
	}
	
	/// <summary>
	/// A null surrogate gives a null clip, so no clip is created.
	/// </summary>
	public static implicit operator AudioClip(MyAudioClip c)
	{
		if(c == null)
		{
			return null;
		}
		// Dividing the interleaved count by the channel count recovers the per-channel length, so
		// 2000 floats over 2 channels rebuild a clip of 1000 samples; SetData then writes them
		// back from offset 0.
		AudioClip clip = AudioClip.Create(c.name, c.samples.Length / c.channels, c.channels, c.frequency, false, false);
		clip.SetData(c.samples, 0);
		return clip;
	}

	public static implicit operator MyAudioClip(AudioClip clip)
	{
		// A null clip maps to a null surrogate, so the constructor never reads members of a
		// missing clip.
		return clip == null ? null : new MyAudioClip(clip);
	}
}
