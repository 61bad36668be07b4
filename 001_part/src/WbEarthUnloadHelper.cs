/*
 * Vehicle component type that declares no members of its own.
 */
using UnityEngine;

public class WbEarthUnloadHelper : WbVehicleComponent
{
}
