/// <summary>
/// Context trigger that carries a reference to a vehicle.
/// </summary>
public class WbContextTriggerVehicle : WbContextTrigger
{
    public WbVehicle vehicle;
}
