using UnityEngine;

// renders a list of zero-length triangles that have the color of the skidmark.
// hence the skidmarks fade out at the same speed as they are rendere, which looks pretty realistic :)
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class WbSkidmarks : MonoBehaviour {
	
	/// <summary>
	/// Single shared instance used by the wheels.
	/// </summary>
	public static WbSkidmarks instance;

	
	public bool skidmarksEnabled = true;
	/// <summary>
	/// Ring buffer capacity; the oldest marks are overwritten once full.
	/// </summary>
	public int maxMarks = 1024;
	/// <summary>
	/// Lifts the marks off the ground so they do not flicker through it.
	/// </summary>
	public float groundOffset = 0.02f;				// so no z-buffer fighting occurs
	public float minDistance = 0.1f;
	private Material defaultMaterial;
	private bool updateMarks = true;
	/// <summary>
	/// Marks are not drawn when the wheel is farther than this from the ground.
	/// </summary>
	public float maxDistanceToGround = 0.11f;
	
	public int skidmarksUpdateInterval = 30;

  public float fadeoutSpeed = 0.001f;
	
	/// <summary>
	/// Start of the ring buffer once it has wrapped.
	/// </summary>
	private int indexShift = 0;
	private int numMarks;

  public Color lastColor = new Color(0f,0f,0f,1f);  
  public Color currColor = new Color(0f,0f,0f,1f);

	private WbMarkSection[] skidmarks;
  private bool updated;
  
	private Vector3[] vertices;
	private Color32[] colors;
	private Vector2[] uvs;
	private int[] triangles;
  
	/// <summary>
	/// Four corner UVs shared by every quad section.
	/// </summary>
	private Vector2 uv1 = new Vector2(0f,0f);
	private Vector2 uv2 = new Vector2(1f,0f);
	private Vector2 uv3 = new Vector2(0f,1f);
	private Vector2 uv4 = new Vector2(1f,1f);
	
	private MeshFilter meshFilter;
	private Mesh mesh;
  private int updateIntervalCounter =0;


}
