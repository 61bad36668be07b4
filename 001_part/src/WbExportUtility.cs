/*
 * Turns the values kept in mod files into one string and back. getString picks its format from the
 * runtime type of the value, while getValue reads by the declared type the caller passes, so that
 * type must be the one the value had. checkSerializationOfType decides which types may take this
 * path. Arrays recurse through both methods element by element, and Unity structs pass through
 * join and split, which must keep their parts in the same order.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Converts the values the mod files keep as one string: primitives, strings, enums, Unity's value
/// types and one-dimensional arrays of those. Numbers use the invariant culture and floats the
/// round-trip format "R"; the parts of a Unity value are joined by ',' and array elements by ';'.
/// getValue(getString(v), v.GetType()) gives v back.
/// </summary>
public static class WbExportUtility
{
	/// <summary>
	/// Invariant culture keeps '.' as the decimal mark; a culture that writes 1.5 as "1,5" would
	/// clash with the ',' that join puts between the parts of a Unity value.
	/// </summary>
	private static readonly CultureInfo culture = CultureInfo.InvariantCulture;

	/// <summary>
	/// Only one-dimensional arrays of accepted elements pass: int[] and Vector3[] do, int[,] fails
	/// the rank test and int[][] the element test, because nested elements would need a second
	/// separator.
	/// </summary>
	public static bool checkSerializationOfType(Type type)
	{
		if(type.IsArray)
		{
			// Strings and chars can hold the ';' that joins the elements, so those arrays are
			// written element by element as lists instead.
			Type elementType = type.GetElementType();
			return type.GetArrayRank() == 1 && !elementType.IsArray && elementType != typeof(string) && elementType != typeof(char) && checkSerializationOfType(elementType);
		}
		// Every type listed here needs matching branches in getString and getValue; getValue sends
		// any accepted non-primitive it does not name to the Bounds constructor at its end.
		return type.IsPrimitive || type == typeof(string) || type.IsEnum
			|| type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) || type == typeof(Quaternion)
			|| type == typeof(Color) || type == typeof(Color32) || type == typeof(Rect) || type == typeof(Bounds) || type == typeof(LayerMask);
	}

	/// <summary>
	/// Arrays are tested first and each element goes back through this method, so a Vector2[]
	/// holding (1,2) and (3,4) becomes "1,2;3,4".
	/// </summary>
	public static string getString(object value)
	{
		if(value is Array)
		{
			Array array = (Array)value;
			string[] elements = new string[array.Length];
			for(int i = 0; i < elements.Length; i++)
			{
				elements[i] = getString(array.GetValue(i));
			}
			// An empty array gives "", which getValue turns back into a zero-length array.
			return string.Join(";", elements);
		}
		if(value is float)
		{
			return ((float)value).ToString("R", culture);
		}
		if(value is double)
		{
			return ((double)value).ToString("R", culture);
		}
		if(value is Vector2)
		{
			Vector2 v = (Vector2)value;
			return join(v.x, v.y);
		}
		if(value is Vector3)
		{
			Vector3 v = (Vector3)value;
			return join(v.x, v.y, v.z);
		}
		if(value is Vector4)
		{
			Vector4 v = (Vector4)value;
			return join(v.x, v.y, v.z, v.w);
		}
		if(value is Quaternion)
		{
			Quaternion q = (Quaternion)value;
			return join(q.x, q.y, q.z, q.w);
		}
		if(value is Color)
		{
			Color c = (Color)value;
			return join(c.r, c.g, c.b, c.a);
		}
		if(value is Color32)
		{
			Color32 c = (Color32)value;
			return join(c.r, c.g, c.b, c.a);
		}
		if(value is Rect)
		{
			Rect r = (Rect)value;
			return join(r.x, r.y, r.width, r.height);
		}
		if(value is Bounds)
		{
			Bounds b = (Bounds)value;
			// Written as center then size, six numbers, which getValue reads back in the same
			// order.
			return join(b.center.x, b.center.y, b.center.z, b.size.x, b.size.y, b.size.z);
		}
		if(value is LayerMask)
		{
			return ((LayerMask)value).value.ToString(culture);
		}
		// Other primitives, strings and enums (by name; Enum.Parse reads that back).
		return Convert.ToString(value, culture);
	}

	public static object getValue(string value, Type type)
	{
		if(type.IsArray)
		{
			Type elementType = type.GetElementType();
			// Without this check, "".Split would give one empty element, and parsing that element
			// as a number would throw.
			string[] elements = value.Length == 0 ? new string[0] : value.Split(';');
			Array array = Array.CreateInstance(elementType, elements.Length);
			for(int i = 0; i < elements.Length; i++)
			{
				array.SetValue(getValue(elements[i], elementType), i);
			}
			return array;
		}
		if(type == typeof(string))
		{
			return value;
		}
		if(type.IsEnum)
		{
			// Enum.Parse also takes the comma list that a [Flags] value writes, such as "A, B".
			return Enum.Parse(type, value);
		}
		if(type == typeof(float))
		{
			return float.Parse(value, NumberStyles.Float, culture);
		}
		if(type == typeof(double))
		{
			return double.Parse(value, NumberStyles.Float, culture);
		}
		if(type == typeof(LayerMask))
		{
			LayerMask mask = new LayerMask();
			mask.value = int.Parse(value, culture);
			return mask;
		}
		// Remaining primitives such as int and bool, and types that checkSerializationOfType
		// rejects, go to Convert.ChangeType, which throws when the text does not fit the type.
		if(!checkSerializationOfType(type) || type.IsPrimitive)
		{
			return Convert.ChangeType(value, type, culture);
		}
		// A part that is not a float makes float.Parse throw FormatException, and fewer parts than
		// the type needs make the indexing below throw.
		float[] f = split(value);
		if(type == typeof(Vector2))
		{
			return new Vector2(f[0], f[1]);
		}
		if(type == typeof(Vector3))
		{
			return new Vector3(f[0], f[1], f[2]);
		}
		if(type == typeof(Vector4))
		{
			return new Vector4(f[0], f[1], f[2], f[3]);
		}
		if(type == typeof(Quaternion))
		{
			return new Quaternion(f[0], f[1], f[2], f[3]);
		}
		if(type == typeof(Color))
		{
			return new Color(f[0], f[1], f[2], f[3]);
		}
		if(type == typeof(Color32))
		{
			return new Color32((byte)f[0], (byte)f[1], (byte)f[2], (byte)f[3]);
		}
		if(type == typeof(Rect))
		{
			return new Rect(f[0], f[1], f[2], f[3]);
		}
		return new Bounds(new Vector3(f[0], f[1], f[2]), new Vector3(f[3], f[4], f[5]));
	}

	private static string join(params float[] values)
	{
		string[] parts = new string[values.Length];
		for(int i = 0; i < parts.Length; i++)
		{
			parts[i] = values[i].ToString("R", culture);
		}
		return string.Join(",", parts);
	}

	private static float[] split(string value)
	{
		string[] parts = value.Split(',');
		float[] values = new float[parts.Length];
		for(int i = 0; i < parts.Length; i++)
		{
			values[i] = float.Parse(parts[i], NumberStyles.Float, culture);
		}
		return values;
	}
}
