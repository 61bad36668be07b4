/*
 * When enabled, shapes a four-point rope on each fixation pair's start LineRenderer so that it
 * runs over whatever lies between the start and end points. For each pair it casts a ray from
 * above the start toward the end, and another from above the end back toward the start. It places
 * the two middle points at those hits.
 */
using UnityEngine;

public class wbCargoTiedown : MonoBehaviour
{
	[System.Serializable]
	public struct WbCargoFixationPoint
	{
		public Transform StartFix;

		public Transform EndFix;
	}

	public WbCargoFixationPoint[] fixPoints;

	private float distance;

	public float raycastYCorrection = 1f;

	public float visualCorrection = 0.1f;

	private void OnEnable()
	{
		// The length of pair 0 is used for every pair, and an empty fixPoints array throws here.
		distance = Vector3.Distance(fixPoints[0].StartFix.localPosition, fixPoints[0].EndFix.localPosition);
		for (int i = 0; i < fixPoints.Length; i++)
		{
			resetLinerender(fixPoints[i].StartFix.GetComponent<LineRenderer>());
			Vector3 rayOrigin = fixPoints[i].StartFix.position + new Vector3(0f, raycastYCorrection, 0f);
			RaycastHit hitInfo;
			// If this ray misses, all four points stay at zero from the reset and the rope
			// collapses.
			if (Physics.Raycast(rayOrigin, fixPoints[i].StartFix.right, out hitInfo, distance, 19))
			{
				fixPoints[i].StartFix.GetComponent<LineRenderer>().SetPosition(1, new Vector3(hitInfo.distance, raycastYCorrection + visualCorrection, 0f));
				rayOrigin = fixPoints[i].EndFix.position + new Vector3(0f, raycastYCorrection, 0f);
				if (Physics.Raycast(rayOrigin, -fixPoints[i].StartFix.right, out hitInfo, distance, 19))
				{
					// Example: distance 2 and a hit 0.4 from the end gives x = 1.6; if this ray
					// misses, point 2 stays at zero.
					fixPoints[i].StartFix.GetComponent<LineRenderer>().SetPosition(2, new Vector3(distance - hitInfo.distance, raycastYCorrection + visualCorrection, 0f));
				}
				fixPoints[i].StartFix.GetComponent<LineRenderer>().SetPosition(3, new Vector3(distance, 0f, 0f));
			}
		}
	}

	/// <summary>
	/// Sets four positions, so each LineRenderer must have at least four points.
	/// </summary>
	private void resetLinerender(LineRenderer lr)
	{
		for (int i = 0; i < 4; i++)
		{
			lr.SetPosition(i, Vector3.zero);
		}
	}
}
