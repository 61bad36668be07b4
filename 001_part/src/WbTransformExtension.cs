/*
 * Transform helpers for reparenting, resetting the local or world pose, and destroying all
 * children.
 */
using UnityEngine;

public static class WbTransformExtension
{
	public static void SetParentAndReset(this Transform transform, Transform newParent){
		transform.parent = newParent;
		// Assigning parent keeps the world pose, so the local values are reset afterwards to put
		// the transform exactly at the parent's origin.
		transform.ResetLocal();
	}

    public static void Reset(this Transform transform){
        transform.localScale = Vector3.one;
        transform.position = Vector3.zero;
        transform.rotation = Quaternion.identity;
    }

    public static void ResetLocal (this Transform transform){
		transform.localScale = Vector3.one;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
	}

    public static void DestroyChildren(this Transform transform, bool immediate = false){
        // Walks from the last child down, so children removed by DestroyImmediate do not shift the
        // indexes still to be visited.
        for(int i = transform.childCount - 1; i >= 0; i--){
            Transform child = transform.GetChild(i);
            if(immediate){
                Object.DestroyImmediate(child.gameObject);
            } else {
                Object.Destroy(child.gameObject);
            }
        }
    }
}
