using UnityEngine;
using System;
using ProtoBuf;
using System.Collections.Generic;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Zip;

public enum FileDataSignature { Chunklist, XML, Protobuf, Mesh };
[Flags]
public enum DataInfo { None = 0, Compressed = 1, Encrypted = 2, Deflate = 4, GZip = 8, AES = 16, DES = 32, NOTUSED2 = 64, NOTUSED3 = 96 };
[Flags]
public enum DataListInfo { None = 0, XML = 1, PROTO = 2, BOTH = 3 };

/// <summary>
/// Implementations load and save their own state; the call order is left to the caller.
/// </summary>
public interface IData
{
	void Read();
	void Write();
}

// Interfaces
public interface IWbCargoArea
{
	List<WbCargoObject> CargoObjects { get; }
	List<WbCargoObject> FixatedObjects { get; }
	bool CargoFixated { get; set; }
	bool canBeFixed { get; }
}

public interface IWbOnTrigger
{
	WbPhysicsCallback TriggerCallback { get; }
	
	WbOnTrigger TriggerComponent { get; set; }
	
	GameObject TargetGameObject { get; }
	
	// method to handle WbOnTrigger (needed to give away the WbOnTrigger when more than one component uses the same callback)
	void HandleTriggerComponent(bool activate);
	
	void WbOnTriggerStay(Collider col);
	void WbOnTriggerEnter(Collider col);
	void WbOnTriggerExit(Collider col);
}

public interface IWbOnCollision
{
	WbPhysicsCallback CollisionCallback { get; }
	
	WbOnCollision CollisionComponent { get; set; }
	
	GameObject TargetGameObject { get; }
	
	// method to handle WbOnCollision (needed to give away the WbOnCollision when more than one component uses the same callback)
	void HandleCollisionComponent(bool activate);
	
	void WbOnCollisionStay(Collision col);
	void WbOnCollisionEnter(Collision col);
	void WbOnCollisionExit(Collision col);
}

/// <summary>
/// Shared by vehicle and trailer wheels so that control code can treat them the same way.
/// </summary>
public interface IWbWheel
{
	float MotorInput { get; }
	float BrakeInput { get; }
	float RotationAngle { get; }

	bool IsGrounded { get; set; }
	bool IsOnStreet { get; set; }
	bool IsOffroad { get; set; }

	void stopWheel();
}
