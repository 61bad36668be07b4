/*
 * Converts between a slope and a value using 50-entry tables, one forward and one sideways, where
 * entry k is the value at slope (k+1)*50 per unit of slip. getValue reads a table by linear
 * interpolation and multiplies by slip, while getSlope does the inverse. getPeakValue puts a grip
 * point at slip 1 and a drift point at slip 1 + gripRange, joins them with a Hermite spline whose
 * tangents are scaled by mcT0 and mcT1, and returns the spline's first peak.
 */
using UnityEngine;

public class WbVehicleWheelFriction
{
	/// <summary>
	/// Both tables hold 50 strictly rising entries, and getSlope's binary search depends on that
	/// order.
	/// </summary>
	public static float[] mcForward = new float[] 
	{ 0.561f, 1.114f, 1.659f, 2.195f, 2.724f, 3.246f, 3.759f, 4.266f, 4.765f, 5.257f,
		5.741f, 6.219f, 6.69f, 7.154f, 7.611f, 8.062f, 8.506f, 8.944f, 9.376f, 9.801f,
		10.223f, 10.636f, 11.044f, 11.443f, 11.839f, 12.229f, 12.614f, 12.99f, 13.363f, 13.731f,
		14.095f, 14.452f, 14.805f, 15.153f, 15.496f, 15.834f, 16.167f, 16.495f, 16.819f, 17.138f,
		17.453f, 17.772f, 18.078f, 18.38f, 18.667f, 18.97f, 19.26f, 19.545f, 19.826f, 20.103f };
	
	public static float[] mcSideways = new float[] 
	{ 0.555f, 1.095f, 1.622f, 2.135f, 2.636f, 3.124f, 3.6f, 4.06f, 4.513f, 4.951f, 5.382f,
		5.793f, 6.199f, 6.602f, 7.002f, 7.348f, 7.723f, 8.096f, 8.419f, 8.782f, 9.101f,
		9.403f, 9.779f, 10.026f, 10.322f, 10.695f, 10.921f, 11.157f, 11.465f, 11.807f, 12.005f,
		12.202f, 12.44f, 12.741f, 13.060f, 13.234f, 13.394f, 13.57f, 13.78f, 14.033f, 14.333f,
		14.567f, 14.707f, 14.835f, 14.969f, 15.119f, 15.291f, 15.489f, 15.714f, 15.966f };
	
	public static float mcT0 = 0.9f;
	public static float mcT1 = 1.3f;
	
	/// <summary>
	/// Returns (slip, value) of the peak; grip and drift are slopes read through getValue.
	/// </summary>
	public static Vector2 getPeakValue(float[] coefs, float grip, float gripRange, float drift)
	{
		return getSpLineMax(1, getValue(coefs,grip, 1), 1 + gripRange, getValue(coefs, drift,1 + gripRange));
	}
	
	/// <summary>
	/// Inverse of getValue. For example, with mcForward, slip 1 and value 0.8375, v falls between
	/// 0.561 and 1.114, so slope = 50 + 50/0.553*0.2765 = 75.
	/// </summary>
	public static float getSlope(float[] coefs, float slip, float value)
	{
		// special cases
		// first
		float v = value / slip;
		// slip must be non-zero. Values up to the first entry scale linearly onto slopes 0 to 50.
		if(v <= coefs[0])
		{
			return Mathf.InverseLerp(0, coefs[0], v) * 50;
		}
		
		// last
		if(v >= coefs[coefs.Length - 1])
		{
			// Clamped at Length*50, which is 2500 for these tables.
			return (coefs.Length) * 50;
		}
		
		// binary search
		int iLower = -1;
		int iUpper = coefs.Length;
		
		// Holds coefs[iLower] < v <= coefs[iUpper] until the two indices are adjacent; the checks
		// above keep both inside the array.
		while(iUpper - iLower > 1)
		{
			int mid = (iLower + iUpper) >> 1;
			
			if (coefs[mid] < v)
				iLower = mid;
			else
				iUpper = mid;
		}
		
		// value is between coefs[lower] and coefs[upper]
		float lowerY = coefs[iLower];
		float upperY = coefs[iUpper];
		
		// linear interpolation of slope between 2 slopes
		float lowerX = (iLower + 1) * 50;
		float upperX = (iUpper + 1) * 50;
		
		float slope = lowerX + (upperX - lowerX) / (upperY - lowerY) * (v - lowerY);
		
		return slope;
	}
	
	/// <summary>
	/// Example on mcForward with slope 75: i = 1, a = 50, b = 100, val = 0.561 + 0.553/50*25 =
	/// 0.8375, which is then multiplied by slip.
	/// </summary>
	public static float getValue(float[] coefs, float slope, float slip)
	{
		// special cases
		float val;
		
		// low slope
		if(slope <= 50f)
		{
			// Runs linearly from 0 up to the first entry, and negative slopes give negative
			// values.
			val = coefs[0] * slope / 50f;
		}
		// high slope
		else if(slope >= coefs.Length * 50)
		{
			val = coefs[coefs.Length - 1];
		}
		// standard interpolation
		else
		{
			// The cast comes before the integer division. A slope strictly between 50 and
			// Length*50 gives i from 1 to Length−1, so coefs[i−1] and coefs[i] both exist.
			int i = (int)slope / 50;
			float a = i * 50;
			float b = (i + 1) * 50;
			float aV = coefs[i - 1];
			float bV = coefs[i];
			
			val = aV + (bV - aV) / (b - a) * (slope - a);
		}
		
		return val * slip;
	}

	/// <summary>
	/// Samples a cubic Hermite curve from p0 to p1 and returns the last sample before y first
	/// drops. If y never drops, the result is p1, because t = 1 lands exactly on it.
	/// </summary>
	private static Vector2 getSpLineMax(float slip0, float value0, float slip1, float value1)
	{
		// Negative infinity ensures the first sample is always taken.
		Vector2 max = new Vector2(0, Mathf.NegativeInfinity);
		
		Vector2 p0 = new Vector2(slip0, value0);
		Vector2 p1 = new Vector2(slip1, value1);
		
		// calc slope
		float slope = value0 / slip0;
		
		// The start tangent points along the line through the origin and p0, scaled by m1f. With
		// slip0 1 and slip1 1.5, m1f = (1 + 0.5/1.5) * 0.9 = 1.2.
		float m1f = (1f + (slip1 - slip0) / (slip1 - slip0 + 1f)) * mcT0;
		Vector2 d0 = new Vector2(slip1 - slip0, slope * slip1 - value0) * m1f;
		
		// The end tangent has no y part, so the curve arrives level at p1.
		Vector2 d1 = new Vector2(slip1 - slip0, 0) * mcT1;
		
		// The cast applies before the multiply, so a gap of 0.5 truncates to 0 and hits the floor
		// of 10 samples, while a gap of 2.7 gives 20.
		int n = (int)(slip1 - slip0) * 10;
		if(n < 10) n = 10;
		
		for(int i = 0; i <= n; i++)
		{
			float t = i;
			t /= n;
			
			float t2 = t * t;
			float t3 = t2 * t;
			
			// These are the standard cubic Hermite basis weights for the two points and two
			// tangents.
			float h1 = 2f * t3 - 3f * t2 + 1f;
			float h2 = -2f*t3 + 3f*t2;
			float h3 = t3 - 2f*t2 + t;
			float h4 = t3 - t2;
			
			Vector2 result = (h1 * p0) + (h2 * p1) + (h3 * d0) + (h4 * d1);
			
			// Sampling stops at the first decrease; the >= lets a flat stretch move the result
			// forward.
			if(result.y >= max.y)
			{
				max = result;
			}
			else
			{
				break;
			}
		}
		
		return max;
	}
}
