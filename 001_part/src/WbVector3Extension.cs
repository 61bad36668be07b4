using UnityEngine;

public static class WbVector3Extension {
	/// <description>
	/// Adds the values of x, y, z to the vector. 
	/// </description>
	public static Vector3 add(this Vector3 vector, float x, float y, float z){
		vector.x += x;
		vector.y += y;
		vector.z += z;
		return vector;
	}
	
	/// <description>
	/// Adds the specified value to the x element of the vector. 
	/// </description>
	public static Vector3 addToX(this Vector3 vector, float x){
		vector.x += x;
		return vector;
	}
	
	/// <description>
	/// Adds the specified value to the y element of the vector.
	/// </description>
	public static Vector3 addToY(this Vector3 vector, float y){
		vector.y += y;
		return vector;
	}
	
	/// <description>
	/// Adds the specified value to the Z element of the vector.
	/// </description>
	public static Vector3 addToZ(this Vector3 vector, float z){
		vector.z += z;
		return vector;
	}

    /// <description>
    /// returns a vector without a Y component (Y = 0)
    /// </description>
    public static Vector3 yCleared (this Vector3 vector){
        return new Vector3(vector.x, 0, vector.z);
    }

    public static Vector3 xCleared(this Vector3 vector) {
        return new Vector3(0, vector.y, vector.z);
    }

    public static Vector3 zCleared(this Vector3 vector) {
        return new Vector3(vector.x, vector.y, 0);
    }

    public static bool IsNaN(this Vector3 vec) { 
		return float.IsNaN (vec.x) || float.IsNaN (vec.y) || float.IsNaN (vec.z);
    
	}
}
