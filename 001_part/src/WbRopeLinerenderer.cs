/*
 * Draws a rope by copying the ropePoints positions into a LineRenderer, expressed in the
 * renderer's local space. It redraws on init, on every local or remote late update, on reset and
 * on repositioning, and after init and reset it redraws once more a few seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WbRopeLinerenderer : WbVehicleComponent 
{
	public LineRenderer lineRenderer;
	public Transform[] ropePoints;
	
	private Transform lineRendererTransform;
	
	/// <summary>
	/// Waits the given time and redraws once; init uses 5 seconds and reset uses 3.
	/// </summary>
	private IEnumerator initWait(float time)
	{
		yield return new WaitForSeconds(time);
		
		updateLinerenderer();
	}
	
	public override void initComponent()
	{
		if(lineRenderer != null)
		{
			lineRendererTransform = lineRenderer.gameObject.transform;
		}
		
		updateLinerenderer();

		// update again in 5 seconds to set the linerenderer to the right position
		StartCoroutine(initWait(5f));
	}
	
	public override void lateUpdateComponent()
	{
		updateLinerenderer();
	}

	public override void resetComponent()
	{
		updateLinerenderer();

		// update again in 3 seconds to set the linerenderer to the right position
		StartCoroutine(initWait(3f));
	}
	
	public override void remoteLateUpdateComponent ()
	{
		updateLinerenderer();
	}
	
	public override void setVehiclePosition(Vector3 position, Quaternion rotation)
	{
		updateLinerenderer();
	}
	
	private void updateLinerenderer()
	{
		// Needs a renderer and at least one point. lineRendererTransform is only assigned in
		// initComponent, so that must run before any redraw.
		if(lineRenderer == null || ropePoints.Length < 1)
		{
			return;
		}

		lineRenderer.SetVertexCount(ropePoints.Length);
		// The points are converted with InverseTransformPoint, so world space would read these
		// local coordinates as world positions.
		lineRenderer.useWorldSpace = false;

		for (int i = 0; i < ropePoints.Length; i++)
		{
			lineRenderer.SetPosition(i, lineRendererTransform.InverseTransformPoint(ropePoints[i].position));
		}
	}
}
