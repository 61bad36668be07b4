using System;

/// <summary>
/// Marks a field or property that the mod exporter skips.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class WbModSkipExport : Attribute
{
}
