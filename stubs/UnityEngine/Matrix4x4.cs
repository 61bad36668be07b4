// Stand-in for Unity's UnityEngine math types: Matrix4x4, column-major like Unity (this[index] = this[index % 4, index / 4]).
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	/// <summary>
	/// Only part of Unity's Matrix4x4 is present (no MultiplyPoint, determinant, transpose or
	/// projection builders, for instance). The indexer reaches the fields through Unsafe.Add from
	/// m00, so the declared order m00, m10, m20, m30, m01 and so on is what makes this[row, column]
	/// land on index row + column * 4, and every accessor depends on that order.
	/// </summary>
	[Serializable]
	public struct Matrix4x4 {
		public float m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33;
		public float this[int row, int column] { get => this[row + column * 4]; set => this[row + column * 4] = value; }
		public float this[int index] {
			get => (uint)index < 16 ? Unsafe.Add(ref m00, index) : throw new IndexOutOfRangeException("Invalid matrix index!");
			set { if ((uint)index >= 16) throw new IndexOutOfRangeException("Invalid matrix index!"); Unsafe.Add(ref m00, index) = value; }
		}
		public static Matrix4x4 zero => new Matrix4x4();
		public static Matrix4x4 identity => new Matrix4x4 { m00 = 1f, m11 = 1f, m22 = 1f, m33 = 1f };
		public Vector4 GetColumn(int i) => new Vector4(this[0, i], this[1, i], this[2, i], this[3, i]);
		public Vector4 GetRow(int i) => new Vector4(this[i, 0], this[i, 1], this[i, 2], this[i, 3]);
		public void SetColumn(int i, Vector4 v) { this[0, i] = v.x; this[1, i] = v.y; this[2, i] = v.z; this[3, i] = v.w; }
		public void SetRow(int i, Vector4 v) { this[i, 0] = v.x; this[i, 1] = v.y; this[i, 2] = v.z; this[i, 3] = v.w; }
		public static Matrix4x4 operator *(Matrix4x4 lhs, Matrix4x4 rhs) {
			Matrix4x4 m = zero;
			for (int r = 0; r < 4; r++) for (int c = 0; c < 4; c++) m[r, c] = Vector4.Dot(lhs.GetRow(r), rhs.GetColumn(c));
			return m;
		}
		public static Vector4 operator *(Matrix4x4 lhs, Vector4 v) => new Vector4(Vector4.Dot(lhs.GetRow(0), v), Vector4.Dot(lhs.GetRow(1), v), Vector4.Dot(lhs.GetRow(2), v), Vector4.Dot(lhs.GetRow(3), v));
		public static bool operator ==(Matrix4x4 lhs, Matrix4x4 rhs) => lhs.GetColumn(0) == rhs.GetColumn(0) && lhs.GetColumn(1) == rhs.GetColumn(1) && lhs.GetColumn(2) == rhs.GetColumn(2) && lhs.GetColumn(3) == rhs.GetColumn(3);
		public static bool operator !=(Matrix4x4 lhs, Matrix4x4 rhs) => !(lhs == rhs);
		public Vector3 MultiplyPoint3x4(Vector3 v) => this * new Vector4(v.x, v.y, v.z, 1f);
		public Vector3 MultiplyVector(Vector3 v) => this * (Vector4)v;
		public Matrix4x4 inverse {
			get {
				Matrix4x4 a = this, r = identity;
				for (int c = 0; c < 4; c++) {
					int p = c;
					for (int i = c + 1; i < 4; i++) if (Mathf.Abs(a[i, c]) > Mathf.Abs(a[p, c])) p = i;
					if (a[p, c] == 0f) return zero;
					Vector4 t = a.GetRow(c); a.SetRow(c, a.GetRow(p)); a.SetRow(p, t);
					t = r.GetRow(c); r.SetRow(c, r.GetRow(p)); r.SetRow(p, t);
					float d = a[c, c];
					a.SetRow(c, a.GetRow(c) / d); r.SetRow(c, r.GetRow(c) / d);
					for (int i = 0; i < 4; i++) {
						if (i == c) continue;
						float f = a[i, c];
						a.SetRow(i, a.GetRow(i) - a.GetRow(c) * f); r.SetRow(i, r.GetRow(i) - r.GetRow(c) * f);
					}
				}
				return r;
			}
		}
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) {
			Matrix4x4 m = zero;
			m.SetColumn(0, q * Vector3.right * s.x); m.SetColumn(1, q * Vector3.up * s.y); m.SetColumn(2, q * Vector3.forward * s.z);
			m.SetColumn(3, new Vector4(pos.x, pos.y, pos.z, 1f));
			return m;
		}
		public override bool Equals(object other) => other is Matrix4x4 m && GetColumn(0).Equals(m.GetColumn(0)) && GetColumn(1).Equals(m.GetColumn(1)) && GetColumn(2).Equals(m.GetColumn(2)) && GetColumn(3).Equals(m.GetColumn(3));
		public override int GetHashCode() => GetColumn(0).GetHashCode() ^ GetColumn(1).GetHashCode() << 2 ^ GetColumn(2).GetHashCode() >> 2 ^ GetColumn(3).GetHashCode() >> 1;
		public override string ToString() => ToString("F5");
		public string ToString(string format) {
			string s = "";
			for (int r = 0; r < 4; r++) s += string.Join("\t", new[] { this[r, 0], this[r, 1], this[r, 2], this[r, 3] }.Select(v => Vector4.Number(v, format))) + "\n";
			return s;
		}
	}
}
