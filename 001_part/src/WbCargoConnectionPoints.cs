/*
 * Turns a list of local positions into child transforms used as connection points, each with a
 * disabled two-vertex LineRenderer that uses the rope material and width. Awake builds them unless
 * points is already filled. removeConnectionPoints destroys them and sets the array to null, so a
 * later initConnectionPoints call can build them again.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbCargoConnectionPoints : MonoBehaviour {

    public Transform[] points;

    public List<Vector3> connectionPoints = new List<Vector3>();

    public Material ropeMaterial;
    public float ropeWidth = 0.05f;

    /// <summary>
    /// Static, so the gizmo toggle is shared by every instance.
    /// </summary>
    public static bool showPoints = false;

    public void Awake() {
        initConnectionPoints();
    }

    void OnDrawGizmos() {
        if (!showPoints) return;
        Gizmos.color = Color.red;
        if (points != null && points.Length > 0) {
            foreach (Transform t in points) {
                Gizmos.DrawSphere(t.position, 0.05f);
            }
        }
    }

    public void initConnectionPoints() {
        // Any existing child only triggers a log message; the message names the cargo id from a
        // WbCargoObject on the parent when one is found.
        if (transform.childCount > 0) {
            // first we need to find out the cargoId
            string cargoId = string.Empty;
            if (transform.parent != null) {
                WbCargoObject cargo = transform.parent.GetComponent<WbCargoObject>();
                if (cargo != null) cargoId = cargo.cargoId;
            }

            Debug.Log("Cargo Object '" + cargoId + "' is using old ConnectionPoint system. Please update it with the Button and commit the prefab!");
        }
        // Only a missing or empty array is rebuilt, so transforms assigned beforehand are kept.
        if (points == null || points.Length <= 0) {
            points = new Transform[connectionPoints.Count];
            for (int i = 0; i < connectionPoints.Count; i++) {
                points[i] = new GameObject("connectionPoint_" + i).transform;
                points[i].transform.parent = transform;
                points[i].localPosition = connectionPoints[i];
                LineRenderer l = points[i].gameObject.AddComponent<LineRenderer>();
                l.material = ropeMaterial;
                l.SetWidth(ropeWidth, ropeWidth);
                l.SetVertexCount(2);
                l.enabled = false;
            }
        }
    }

    public void removeConnectionPoints() {
        if (points != null) {
            for (int i = 0; i < points.Length; i++) {
                Destroy(points[i].gameObject);
            }

            points = null;
        }
    }
}
