using System;

public static class WbStringExtension
{
	/// <description>
	/// Check if source contains a snippet case insensitive.
	/// </description>
	public static bool ContainsIgnoreCase (this string source, string value){
		// Ordinal comparison, so the result does not depend on the current culture; an empty value
		// always matches.
		return source.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
	}
}
