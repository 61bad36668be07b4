/*
 * Swaps a mesh loaded by id from Resources onto this object's MeshFilter and builds
 * CombineInstance entries for merging meshes. init must run first, because every other method uses
 * the cached MeshFilter and reusable CombineInstance. loadMesh replaces the mesh; CanBeCombined
 * and getCombineInstance are then used when combining.
 */
using UnityEngine;

public class WbVehicleMeshReference : MonoBehaviour {
	public int batchId;
	public bool ignoreMesh;
	public string meshId = string.Empty;
	public string originalMeshId = string.Empty;
	public string originalMeshName;

	private MeshFilter meshFilter;
	private CombineInstance comInstance;

	/// <summary>
	/// Caches the MeshFilter and a reusable CombineInstance; without this call the fields stay
	/// unset.
	/// </summary>
	public void init() {
		meshFilter = GetComponent<MeshFilter>();
		comInstance = new CombineInstance();
	}

	public void loadMesh() {
		// Skips loading when there is no MeshFilter or meshId is empty.
		if (meshFilter && meshId != string.Empty) {
			// In Unity, reading mesh yields an instance owned by this object, which is destroyed
			// before sharedMesh is replaced.
			if(meshFilter.mesh != null)
				Destroy(meshFilter.mesh);

			// Loads from the "Vehicles/Meshs/" Resources folder; the cast gives null if nothing
			// matches.
			meshFilter.sharedMesh = Resources.Load("Vehicles/Meshs/" + meshId, typeof(Mesh)) as Mesh;
		}
	}

	public CombineInstance getCombineInstance(GameObject go) {
		// Reuses the same struct on each call, and returns it by value.
		comInstance.mesh = meshFilter.sharedMesh;
		// Maps this object's local space into go's local space, so the combined mesh fits under
		// go.
		comInstance.transform = go.transform.worldToLocalMatrix * transform.localToWorldMatrix;
		return comInstance;
	}

	public bool CanBeCombined() {
		// Requires a shared mesh and an enabled renderer; a disabled renderer excludes the object.
		if (meshFilter.sharedMesh != null && renderer != null && renderer.enabled) {
			return true;
		}
		return false;
	}

	public void destroyMesh() {
		// Destroys the instance mesh, if present, leaving assets loaded into sharedMesh alone.
		if (meshFilter.mesh != null)
			Destroy (meshFilter.mesh);
	}
}
