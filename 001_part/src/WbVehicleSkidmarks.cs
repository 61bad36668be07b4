/*
 * Defines a skidmark section record and a vehicle component holding the settings and mesh buffers
 * for skidmarks: up to maxMarks sections, a ground offset, minimum spacing, maximum distance to
 * ground, intensity, update interval and fade speed.
 */
using System;
using UnityEngine;

/// <summary>
/// One recorded section: a center point, left and right edge points, normal, tangent, color,
/// intensity and a lastIndex.
/// </summary>
public class WbMarkSection 
{
	public int lastIndex = 0;
	public Vector3 pos = Vector3.zero;
	public Vector3 normal = Vector3.zero;
	/// <summary>
	/// Vector3.zero converts to a Vector4 with w set to 0.
	/// </summary>
	public Vector4 tangent = Vector3.zero;
	public Vector3 posl = Vector3.zero;
	public Vector3 posr = Vector3.zero;
	public Color color = new Color(43f/255f, 32f/255f, 18f/255f);
	public float intensity = 0;
}

public sealed class WbVehicleSkidmarks : WbVehicleComponent 
{
	public bool skidmarksEnabled = true;
	
	public Material skidmarkMaterial; 

	/// <summary>
	/// Caps the section array; the defaults allow 1024 marks.
	/// </summary>
	public int maxMarks = 1024;  // max number of skidmarks
	public float groundOffset = 0.02f;  // distance from ground
	public float minDistance = 0.1f;   // min distance to record a skidmark

	public float maxDistanceToGround = 0.11f;	// max distance of wheelcollider to ground at which skidmarks are rendered
	
	[Range(0.1f,1.0f)]
	public float intensityMultiplier = 1.0f;

	public int skidmarksUpdateInterval = 30;

	public float fadeoutSpeed = 0.001f;

	private bool updateMarks = true;
	private Color lastColor = new Color(0f,0f,0f,1f);
	private Color currColor = new Color(0f,0f,0f,1f);
	/// <summary>
	/// The four UVs are the corners of the 0–1 texture square.
	/// </summary>
	private Vector2 uv1 = new Vector2(0,0);
	private Vector2 uv2 = new Vector2(1,0);
	private Vector2 uv3 = new Vector2(0,1);
	private Vector2 uv4 = new Vector2(1,1);

	private int indexShift = 0;
	/// <summary>
	/// Section count and index shift both start at 0.
	/// </summary>
	private int numMarks = 0;

	// all skidmarks
	private WbMarkSection[] skidmarks;

	private bool updated = false;
	
	/// <summary>
	/// Vertex, color, UV and triangle buffers for the mesh in meshFilter.
	/// </summary>
	private Vector3[] vertices;
	private Color32[] colors;
	private Vector2[] uvs;
	private int[] triangles;
	
	private MeshFilter meshFilter;
	private Mesh mesh;
	
	// stats variables
	private int updateIntervalCounter = 0;
}
