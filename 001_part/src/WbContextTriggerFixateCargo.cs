/*
 * Context trigger that carries a reference to a cargo area.
 */
using UnityEngine;

public class WbContextTriggerFixateCargo : WbContextTrigger
{
    public IWbCargoArea cargoArea;
}
