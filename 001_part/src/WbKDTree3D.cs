using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// k-d tree over a fixed set of points. The tree is kept as an index array: each range [lo, hi)
/// is split at its middle entry, the median along axis depth % 3, with the lower half before it.
/// </summary>
public class WbKDTree3D
{
	private Vector3[] points;
	private int[] tree;

	/// <summary>
	/// Keeps a reference to the given array, so findNearest answers with indices into it.
	/// </summary>
	public static WbKDTree3D makeFromPoints(params Vector3[] points)
	{
		WbKDTree3D kd = new WbKDTree3D();
		kd.points = points ?? new Vector3[0];
		kd.tree = new int[kd.points.Length];
		for(int i = 0; i < kd.tree.Length; i++)
		{
			kd.tree[i] = i;
		}
		kd.build(0, kd.tree.Length, 0);
		return kd;
	}

	/// <summary>
	/// Index of the point closest to position, the first such one on a tie; -1 for an empty tree.
	/// </summary>
	public int findNearest(Vector3 position)
	{
		int best = -1;
		float bestSqrDist = float.PositiveInfinity;
		if(tree != null)
		{
			search(0, tree.Length, 0, position, ref best, ref bestSqrDist);
		}
		return best;
	}

	private void build(int lo, int hi, int depth)
	{
		if(hi - lo < 2)
		{
			return;
		}
		int axis = depth % 3;
		Vector3[] p = points;
		System.Array.Sort(tree, lo, hi - lo, Comparer<int>.Create((a, b) => coordinate(p[a], axis).CompareTo(coordinate(p[b], axis))));
		int mid = (lo + hi) / 2;
		build(lo, mid, depth + 1);
		build(mid + 1, hi, depth + 1);
	}

	private void search(int lo, int hi, int depth, Vector3 position, ref int best, ref float bestSqrDist)
	{
		if(lo >= hi)
		{
			return;
		}
		int mid = (lo + hi) / 2;
		int index = tree[mid];
		float sqrDist = (points[index] - position).sqrMagnitude;
		if(sqrDist < bestSqrDist || (sqrDist == bestSqrDist && index < best))
		{
			best = index;
			bestSqrDist = sqrDist;
		}

		int axis = depth % 3;
		float diff = coordinate(position, axis) - coordinate(points[index], axis);
		// The near side first; the far side only when the splitting plane is closer than the best.
		if(diff < 0f)
		{
			search(lo, mid, depth + 1, position, ref best, ref bestSqrDist);
			if(diff * diff <= bestSqrDist)
			{
				search(mid + 1, hi, depth + 1, position, ref best, ref bestSqrDist);
			}
		}
		else
		{
			search(mid + 1, hi, depth + 1, position, ref best, ref bestSqrDist);
			if(diff * diff <= bestSqrDist)
			{
				search(lo, mid, depth + 1, position, ref best, ref bestSqrDist);
			}
		}
	}

	private static float coordinate(Vector3 v, int axis)
	{
		return axis == 0 ? v.x : (axis == 1 ? v.y : v.z);
	}
}
