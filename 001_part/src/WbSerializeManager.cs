using System;
using UnityEngine;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Tar;
using ICSharpCode.SharpZipLib.Core;
using ProtoBuf;

/// <summary>
/// Shared static state, reused across calls; not safe to call from several threads at once.
/// </summary>
public static class WbSerializeManager
{
	/// <summary>
	/// Caches one XmlSerializer per type, because building one is costly.
	/// </summary>
	private static Dictionary<Type, XmlSerializer> serializers;
	private static bool isInitialized = false;
	private static MemoryStream memoryStream;
	private static StreamWriter streamWriter;
	
	/// <summary>
	/// Registers the protobuf surrogates once, before any binary serialization; without them Unity
	/// types such as Vector3 and Mesh cannot be serialized.
	/// </summary>
	private static void Initialize()
	{
		if(isInitialized)
		{
			return;
		}

		memoryStream = new MemoryStream();
		serializers = new Dictionary<Type, XmlSerializer>();
		
		//Add Unity surrogates to Protobuf
		MyVector2.AddToSerializer();
		MyVector3.AddToSerializer();
		// Calling this twice is harmless, since AddToSerializer does nothing once the type can
		// already be serialized.
		MyVector3.AddToSerializer();
		MyVector4.AddToSerializer();
		MyQuaternion.AddToSerializer();
		MyColor32.AddToSerializer();
		SerializedMesh.AddToSerializer();
		MyAudioClip.AddToSerializer();
		
		isInitialized = true;
	}
	
	private static XmlSerializer GetSerializer(Type type)
	{
		Initialize();

		// Builds and caches a serializer the first time a type is seen.
		if(!serializers.ContainsKey(type))
		{
			serializers.Add(type, new XmlSerializer(type));
		}

		return serializers[type];
	}
	
	/// <summary>
	/// Serializes the text.
	/// </summary>
	/// <returns>The text representation of the serialized object</returns>
	/// <param name="config">The object to serialize</param>
	/// <param name="useEncryption">If set to <c>true</c> use encryption.</param>
	public static byte[] SerializeText(object config, bool useEncryption = false)
	{
		Initialize();
		// A fresh stream on every call, so output from an earlier call never leaks into this one.
		memoryStream = new MemoryStream();

		// Uses the runtime type, so a subclass is written with all of its own fields.
		GetSerializer(config.GetType()).Serialize(memoryStream, config);

		if(useEncryption)
		{
			// The encryption provider returns a new stream that replaces the plain one.
			memoryStream = WbCryptoProvider.encryptAndSerialize(memoryStream);
		}

		return memoryStream.ToArray();
	}

	/// <summary>
	/// Serializes the binary.
	/// </summary>
	/// <returns>The binary.</returns>
	/// <param name="config">The object to serialize</param>
	public static byte[] SerializeBinary(object config, bool useEncryption = false)
	{
		Initialize();
		memoryStream = new MemoryStream();
		
		// Serialize the whole thing as binary
		Serializer.NonGeneric.Serialize(memoryStream, config);

		// Encrypt if wanted
		if(useEncryption)
		{
			memoryStream = WbCryptoProvider.encryptAndSerialize(memoryStream);
		}

		return memoryStream.ToArray();
	}

	/// <summary>
	/// Serializes the text.
	/// </summary>
	/// <returns>The text representation of the serialized object</returns>
	/// <param name="config">The object to serialize</param>
	/// <param name="useEncryption">If set to <c>true</c> use encryption.</param>
	private static byte[] SerializeText<T>(T config, bool useEncryption = false, bool forceEncoding = false)
	{
		Initialize();
		memoryStream = new MemoryStream();

		if(forceEncoding)
		{
			// Forces ASCII output, so characters outside ASCII cannot be stored as themselves.
			streamWriter = new StreamWriter(memoryStream, Encoding.ASCII);
			// The writer is not flushed here before the stream is read.
			GetSerializer(typeof(T)).Serialize(streamWriter, config);
		}
		else
		{
			GetSerializer(typeof(T)).Serialize(memoryStream, config);
		}

		if(useEncryption)
		{
			memoryStream = WbCryptoProvider.encryptAndSerialize(memoryStream);
		}
		
		return memoryStream.ToArray();
	}
	
	/// <summary>
	/// Serializes the binary.
	/// </summary>
	/// <returns>The binary.</returns>
	/// <param name="config">The object to serialize</param>
	private static byte[] SerializeBinary<T>(T config, bool useEncryption = false)
	{
		Initialize();
		memoryStream = new MemoryStream();
		
		// Serialize the whole thing as binary
		Serializer.Serialize<T>(memoryStream, config);

		// Encrypt if wanted
		if(useEncryption)
		{
			memoryStream = WbCryptoProvider.encryptAndSerialize(memoryStream);
		}

		return memoryStream.ToArray();
	}

	/// <summary>
	/// Serializes the current T. First the header, then the body (A).
	/// A = |T1| |T1| |T2|
	/// </summary>
	/// <returns>The binary.</returns>
	/// <param name="header">Header.</param>
	/// <param name="body">Body.</param>
	/// <param name="useEncryption">If set to <c>true</c> use encryption.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	/// <typeparam name="R">The 2nd type parameter.</typeparam>
	private static byte[] SerializeBinary<T,R>(T header, R body, bool useEncryption = false)
	{
		// Layout: 4 bytes of header length, then the header, then the body. For example, a 10-byte
		// header gives header bytes 4 to 13 and the body from byte 14.
		Initialize();
		// Each part is encrypted separately, so each can be decrypted on its own.
		byte[] headerData = SerializeBinary<T>(header, useEncryption);
		byte[] bodyData = SerializeBinary<R>(body, useEncryption);

		// BitConverter follows the machine's byte order, and getOffset must read it back the same
		// way.
		return WbIOExtension.Combine(BitConverter.GetBytes((uint)headerData.Length), headerData, bodyData);
	}
	
	/// <summary>
	/// Serializes the given config to the path given. The serialized data is saved in XML format and binary format
	/// </summary>
	/// <param name="config">The object to serialize</param>
	/// <param name="path">The path to where the XML file should be saved;</param>
	/// <param name="useEncryption">True to use encryption</param>
	public static void Serialize<T>(T config, string path, bool useEncryption = false, bool useOnlyBinary = false)
	{
		Initialize();
		// FileInfo is used only to find the extension.
		FileInfo fi = new FileInfo(path);
		
		// Serialize into text
		if(!useOnlyBinary)
		{
			File.WriteAllBytes(path, SerializeText<T>(config, useEncryption, false));

			// Serialize into binary
			File.WriteAllBytes(path.Replace(fi.Extension, ".wbb"), SerializeBinary<T>(config, useEncryption));
		}
		else
		{
			// With binary only, the data goes to the path exactly as given, whatever its
			// extension.
			File.WriteAllBytes(path, SerializeBinary<T>(config, useEncryption));
		}
	}
	
	/// <summary>
	/// Serializes the given config to the path given. The serialized data is saved in XML format and/or binary format
	/// </summary>
	/// <param name="config">The object to serialize</param>
	/// <param name="path">The path to where the XML file should be saved;</param>
	/// <param name="useEncryption">True to use encryption</param>
	/// <param name="serializeMethod">The serialization method</param>
	public static void Serialize<T>(T config, string path, bool useEncryption = false, WbSerializeMethod serializeMethod = WbSerializeMethod.Both)
	{
		Initialize();
		FileInfo fi = new FileInfo(path);
		bool useBinary = false;
		bool useText = false;

		// Any other enum value writes nothing at all.
		switch(serializeMethod)
		{
			case WbSerializeMethod.Text:
				useText = true;
				break;

			case WbSerializeMethod.Binary:
				useBinary = true;
				break;

			case WbSerializeMethod.Both:
				useBinary = true;
				useText = true;
				break;
		}

		// Serialize into text
		if(useText)
		{
			string textPath = path;
			// Text output always ends in .xml, whatever extension was passed in.
			if(fi.Extension != ".xml")
			{
				textPath = textPath.Replace(fi.Extension, ".xml");
			}

			// This overload forces ASCII encoding, unlike the one above.
			File.WriteAllBytes(textPath, SerializeText<T>(config, useEncryption, true));
		}

		if(useBinary)
		{
			// Serialize into binary
			string binaryPath = path;
			// Binary output always ends in .wbb.
			if(fi.Extension != ".wbb")
			{
				binaryPath = binaryPath.Replace(fi.Extension, ".wbb");
			}

			File.WriteAllBytes(binaryPath, SerializeBinary<T>(config, useEncryption));
		}
	}

	/// <summary>
	/// Short-hand for writing a header and a body at once
	/// </summary>
	/// <param name="header">The header.</param>
	/// <param name="body">The body.</param>
	/// <param name="path">The path to save the file</param>
	/// <param name="useEncryption">True to use encryption</param>
	/// <typeparam name="T">Header type</typeparam>
	/// <typeparam name="R">Body type</typeparam>
	public static void Serialize<T,R>(T header, R body, string path, bool useEncryption = false)
	{
		Initialize();
		File.WriteAllBytes(path, SerializeBinary<T,R>(header, body, useEncryption));
	}
	
	/// <summary>
	/// Updates the binary header.
	/// </summary>
	/// <param name="header">Header.</param>
	/// <param name="path">Path.</param>
	/// <param name="useEncryption">If set to <c>true</c> use encryption.</param>
	/// <typeparam name="T">The header type parameter.</typeparam>
	/// <typeparam name="R">The body type parameter.</typeparam>
	public static void SerializeHeader<T,R>(T header, string path, bool useEncryption = false)
	{
		Initialize();
		// Rewrites the whole file: the body is read back, decrypted, then re-encrypted and stored
		// again under the new header.
		File.WriteAllBytes(path, SerializeBinary<T,R>(header, DeserializeBody<R>(path, useEncryption), useEncryption));
	}
	
	/// <summary>
	/// Updates the binary body.
	/// </summary>
	/// <param name="body">Body.</param>
	/// <param name="path">Path.</param>
	/// <param name="useEncryption">If set to <c>true</c> use encryption.</param>
	/// <typeparam name="T">The header type parameter.</typeparam>
	/// <typeparam name="R">The body type parameter.</typeparam>
	public static void SerializeBody<T,R>(R body, string path, bool useEncryption = false)
	{
		Initialize();
		// Mirror of SerializeHeader: the existing header is kept and the body is replaced.
		File.WriteAllBytes(path, SerializeBinary<T,R>(DeserializeHeader<T>(path, useEncryption), body, useEncryption));
	}
	
	/// <summary>
	/// Deserializes the specified stream.
	/// </summary>
	/// <returns>The deserialized object if possible, null otherwise</returns>
	/// <param name="ms">Eeh, the Stream (can be a FileStream or others)</param>
	/// <param name="useBinary">If true, attempts to read the stream as binary, else as XML</param>
	/// <param name="useEncryption">If true, decrypts the data</param>
	/// <typeparam name="T">Type to deserialize to</typeparam>
	public static T Deserialize<T>(Stream ms, bool useBinary = false, bool useEncryption = false)
	{
		Initialize();
		
		// Decrypt if needed, takes precedence over binary deserializing
		if(useEncryption)
		{
			// Decryption runs first and replaces the stream, so the empty-stream check below is
			// skipped for encrypted data.
			ms = WbCryptoProvider.decryptAndDeserialize(ms);
		}
		else if(ms.Length < 1)//nothing in that stream
		{
			// An empty unencrypted stream gives a new instance, so T needs a public parameterless
			// constructor.
			return (T) Activator.CreateInstance(typeof(T));//return a new instance
		}
		
		// Deserializs as binary
		if(useBinary)
        {
			return Serializer.Deserialize<T>(ms);
		}
		else // Desrializes as XML
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			// Refuses DTDs and resolves no external entities while XML is read.
			settings.ProhibitDtd = true;
			settings.XmlResolver = null;

			using(XmlReader reader = XmlReader.Create(ms, settings))
			{
				return (T)GetSerializer(typeof(T)).Deserialize(reader);
			}
		}
	}
	
	/// <summary>
	/// Deserializes the specified text asset.
	/// </summary>
	/// <returns>The deserialized object if possible, null otherwise</returns>
	/// <param name="ta">The text asset holding the data</param>
	/// <param name="useBinary">If true, attempts to read the stream as binary, else as XML</param>
	/// <param name="useEncryption">If true, decrypts the data</param>
	/// <typeparam name="T">Type to deserialize to</typeparam>
	public static T Deserialize<T>(TextAsset ta, bool useBinary = false, bool useEncryption = false)
	{
		Initialize();
		// Wraps the asset bytes in the shared stream field.
		memoryStream = new MemoryStream(ta.bytes);

		return Deserialize<T>(memoryStream, useBinary, useEncryption);
	}
	
	/// <summary>
	/// Deserializes from the path given.
	/// </summary>
	/// <returns>The deserialized object if possible, null otherwise</returns>
	/// <param name="path">The path in binary of XML from where to read the object</param>
	/// <param name="useBinary">If true, reads the file at the given path as binary</param>
	/// <typeparam name="T">Type to deserialize to</typeparam>
	public static T Deserialize<T>(string path, bool useBinary = false, bool useEncryption = false)
	{
		try
		{
			Initialize();
			FileInfo nonBinaryInfo = new FileInfo(path);

			if(!nonBinaryInfo.Exists)
			{
				throw new IOException("Warning. File " + path + " does not exists");
			}

			// Finds the sibling .wbb file that the text overload writes.
			FileInfo binaryInfo = new FileInfo(Path.ChangeExtension(path, ".wbb"));

			if(useBinary) // Bin does not need the .wbb
			{
				using(FileStream fs = File.OpenRead(path))
				{
					return Deserialize<T>(fs, useBinary, useEncryption);
				}
			}
			else
			{
				// If there is a binary version, use it.
				// Exception: outside of play mode the XML is read
				if(binaryInfo.Exists && Application.isPlaying)
				{
					using(FileStream fs = File.OpenRead(binaryInfo.FullName))
					{
						return Deserialize<T>(fs, true/*useBinary*/, useEncryption);
					}
				}
				
				using(FileStream fs = File.OpenRead(path))
				{
					return Deserialize<T>(fs, useBinary, useEncryption);
				}
			}
		}
		catch(Exception e)
		{
			// Every failure, including a missing file, is logged and turned into default(T), which
			// is null for reference types.
			Debug.LogError("Error while de-serializing: " + e.Message + "\n" + e.InnerException);
		}
		
		return default(T);
	}
	
	/// <summary>
	/// Deserializes the header.
	/// </summary>
	/// <returns>The header.</returns>
	/// <param name="path">Path.</param>
	/// <param name="useEncryption">If set to <c>true</c> use encryption.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T DeserializeHeader<T>(string path, bool useEncryption = false)
	{
		Initialize();
		// The file is opened three times in all: here, for the header, and inside getOffset.
		uint offset = getOffset(path);
		byte[] tmp;
		using(FileStream fs = File.Open(path, FileMode.Open))
		{
			// The header starts right after the 4-byte length field.
			fs.Position = 4;//skip the offset
			tmp = new byte[offset];

			// A single Read may return fewer bytes than asked for.
			fs.Read(tmp, 0, (int)offset);
			fs.Close();
		}

		return Deserialize<T>(new MemoryStream(tmp), true, useEncryption);
	}
	
	/// <summary>
	/// Deserializes the body.
	/// </summary>
	/// <returns>The body.</returns>
	/// <param name="path">Path.</param>
	/// <param name="useEncryption">If set to <c>true</c> use encryption.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T DeserializeBody<T>(string path, bool useEncryption = false)
	{
		Initialize();
		uint offset = getOffset(path);
		byte[] tmp;
		using(FileStream fs = File.Open(path, FileMode.Open))
		{
			// The body length is the file length minus the header minus 4. For a 100-byte file with a
			// 10-byte header, that is 86 bytes.
			int readCount = (int)fs.Length - (int)offset - 4;//body end
			fs.Position = 4 + offset;
			tmp = new byte[readCount];

			fs.Read(tmp, 0, readCount);
			fs.Close();
		}

		return Deserialize<T>(new MemoryStream(tmp), true, useEncryption);
	}
	
	/// <summary>
	/// Reads the 4-byte header length at the start of a header-and-body file.
	/// </summary>
	private static uint getOffset (string path)
	{
		FileStream fs = File.Open(path, FileMode.Open);
		byte[] offset = new byte[4];//we know that the offset are the firts 4 bytes

		fs.Read(offset, 0, 4);
		fs.Close();

		return System.BitConverter.ToUInt32(offset, 0);
	}
}
