using System;

/// <summary>
/// Marks a property that only holds runtime state; the exporter does not write it and the importer
/// does not restore it.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class WbExportRuntimeProperty : Attribute
{
}
