using System;

/// <summary>
/// Marks a component class that the vehicle editor does not offer.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class WbVehicleEditorNotIncluded : Attribute
{
}
