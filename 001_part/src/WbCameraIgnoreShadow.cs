/*
 * While the camera on this object renders, shadow distance is set to zero and pixel light count to
 * one, and the values read in Awake are put back after rendering.
 */
using UnityEngine;

public class WbCameraIgnoreShadow : MonoBehaviour
{
	[HideInInspector]
	public bool isActive = true;

	public bool shadow = true;
	public bool lightcount = true;

	private float storedShadowDistance;
	private int storedPixelLightCount;

	private void Awake()
	{
		// Read once, before any render. QualitySettings is global, so restoring these after each
		// render keeps other cameras at the normal settings.
		storedShadowDistance = QualitySettings.shadowDistance;
		storedPixelLightCount = QualitySettings.pixelLightCount;
	}
	
	private void OnPreRender()
	{
		if(isActive)
		{
			if(shadow)
			{
				QualitySettings.shadowDistance = 0;
			}

			if(lightcount)
			{
				QualitySettings.pixelLightCount = 1;
			}
		}
	}
	
	private void OnPostRender()
	{
		if(isActive)
		{
			if(shadow)
			{
				QualitySettings.shadowDistance = storedShadowDistance;
			}

			if(lightcount)
			{
				QualitySettings.pixelLightCount = storedPixelLightCount;
			}
		}
	}
}
