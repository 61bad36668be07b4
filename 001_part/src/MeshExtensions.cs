/*
 * Two vertex-welding routines that merge mesh vertices lying close together and rewrite the
 * triangle indices to point at the kept vertices. Both change and return the same mesh: they read
 * positions and triangles, call Clear, then set back only the new positions and triangles, so
 * other per-vertex data such as normals and UVs is not restored. The first compares each vertex
 * with every kept one; the second sorts vertices into a grid of cells and compares only within a
 * cell.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public static class MeshExtensions
{
    public static Mesh WeldVerteces(this Mesh mesh, float threshold)
    {
        var newVerts = new List<Vector3>();
        var verts = mesh.vertices;
        int verticesCount = 0;
        // A vertex is kept only if no kept vertex lies within threshold, so the first vertex of a
        // cluster becomes the one the others merge into.
        foreach (var vert in verts)
        {
            bool welded = false;
            foreach (var newVert in newVerts)
            {
                if (Vector3.Distance(newVert, vert) <= threshold)
                {
                    welded = true;
                    break;
                }
            }
            if (!welded)
                newVerts.Add(vert);
            verticesCount++;
        }

        var tris = mesh.triangles;
        // Each triangle index is replaced by the first kept vertex within threshold of its
        // original position, which matches the vertex chosen in the loop above.
        for (int i = 0; i < tris.Length; i++)
            for (int j = 0; j < newVerts.Count; j++)
                if (Vector3.Distance(newVerts[j], verts[tris[i]]) <= threshold)
                {
                    tris[i] = j;
                    break;
                }

        mesh.Clear();
        mesh.vertices = newVerts.ToArray();
        mesh.triangles = tris;
        mesh.RecalculateBounds();

        return mesh;
    }

    public static Mesh WeldVertecesFast(this Mesh mesh, float threshold, float bucketStep = 0.5f)
    {
        var verts = mesh.vertices;
        if (verts.Length == 0)
        {
            return mesh;
        }

        var newVerts = new Vector3[verts.Length];
        int[] map = new int[verts.Length];

        int unique = 0;

        // compute dimensions
        var minCorner = new Vector3(Single.MaxValue, Single.MaxValue, Single.MaxValue);
        var maxCorner = new Vector3(Single.MinValue, Single.MinValue, Single.MinValue);
        for (int i = 0; i < verts.Length; ++i)
        {
            if (verts[i].x < minCorner.x) minCorner.x = verts[i].x;
            if (verts[i].y < minCorner.y) minCorner.y = verts[i].y;
            if (verts[i].z < minCorner.z) minCorner.z = verts[i].z;
            if (verts[i].x > maxCorner.x) maxCorner.x = verts[i].x;
            if (verts[i].y > maxCorner.y) maxCorner.y = verts[i].y;
            if (verts[i].z > maxCorner.z) maxCorner.z = verts[i].z;
        }

        // The count is one cell per bucketStep plus one, so the maximum coordinate still has a
        // cell: a range of 1.2 with step 0.5 gives floor(2.4) + 1 = 3 cells, and a vertex at the
        // maximum maps to index 2.
        int bucketsx = Mathf.FloorToInt((maxCorner.x - minCorner.x) / bucketStep) + 1;
        int bucketsy = Mathf.FloorToInt((maxCorner.y - minCorner.y) / bucketStep) + 1;
        int bucketsz = Mathf.FloorToInt((maxCorner.z - minCorner.z) / bucketStep) + 1;

        List<int>[,,] buckets = new List<int>[bucketsx, bucketsy, bucketsz];

        for (int i = 0; i < verts.Length; ++i)
        {
            int x = Mathf.FloorToInt((verts[i].x - minCorner.x) / bucketStep);
            int y = Mathf.FloorToInt((verts[i].y - minCorner.y) / bucketStep);
            int z = Mathf.FloorToInt((verts[i].z - minCorner.z) / bucketStep);

            if (buckets[x, y, z] == null)
                buckets[x, y, z] = new List<int>();

            bool welded = false;
            for (int j = 0; j < buckets[x, y, z].Count; ++j)
            {
                Vector3 to = newVerts[buckets[x, y, z][j]] - verts[i];
                // The threshold is compared with the squared distance, and only against kept
                // vertices in the same cell.
                if (Vector3.SqrMagnitude(to) < threshold)
                {
                    map[i] = buckets[x, y, z][j];
                    welded = true;
                    break;
                }
            }

            if (welded)
                continue;

            newVerts[unique] = verts[i];
            buckets[x, y, z].Add(unique);
            // For every original index, map holds the index of its kept vertex in newVerts; the
            // triangles are remapped through it below.
            map[i] = unique;
            ++unique;
        }

        var tris = mesh.triangles;
        var newTris = new int[tris.Length];
        for (int i = 0; i < tris.Length; ++i)
        {
            newTris[i] = map[tris[i]];
        }

        var newFinalVerts = new Vector3[unique];

        for (int i = 0; i < unique; ++i)
        {
            newFinalVerts[i] = newVerts[i];
        }

        mesh.Clear();
        mesh.vertices = newFinalVerts;
        mesh.triangles = newTris;
        mesh.Optimize();

        return mesh;
    }
}
