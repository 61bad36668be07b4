/*
 * Holds the rear-mirror setup: a private rear camera with its original parent and left and right
 * camera targets. It also has a visibility tracker per mirror, active left/right materials plus an
 * inactive one, a render texture per side, and a single-mirror flag.
 */
using UnityEngine;

public class WbRearMirrors : WbVehicleComponent
{
	private Camera rearCamera;
	
	public WbIsObjectVisible leftVisible;
	public WbIsObjectVisible rightVisible;

	public WbMirror visibleMirror;
	
	private bool mirrorActive;
	
	private bool camPositionToggle = true;
	
	private Transform originCameraParent;
	
	[Space(50)]
	public Transform leftCameraTarget;
	public Transform rightCameraTarget;

	public bool isSingleMirror;
	
	public Material activeTextureLeft;
	public Material activeTextureRight;
	public Material inactiveTexture;

	public RenderTexture renderTargetLeft;
	public RenderTexture renderTargetRight;
}
