using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Obdatec camera target data manager.
/// </summary>
public class WbCameraTargetData 
{
    /// <summary>
    /// Never set to true.
    /// </summary>
    public bool initialized = false;

    // ordered unsorted list of camera targets
    public Dictionary<WbVehicleFunctionGroup, List<WbCameraTarget>> cameraTargets = new Dictionary<WbVehicleFunctionGroup, List<WbCameraTarget>>();

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="WbCameraTargetData"/> class.
    /// </summary>
    public WbCameraTargetData()
    {
    }

    /// <summary>
    /// Sorts and inits the camera target lists.
    /// </summary>
    /// <param name="targets">Targets.</param>
    public WbCameraTargetData(List<WbCameraTarget> targets)
    {
        init(targets);
    }
    #endregion

    /// <summary>
    /// Init the camera targets and sort them by function group.
    /// </summary>
    /// <param name="camTargets">Camera targets.</param>
    public void init(List<WbCameraTarget> camTargets)
    {
        // sanity check
        if (camTargets == null || camTargets.Count == 0)
        {
            // An empty or null list leaves the map empty, and getSelectedTarget then returns null
            // for every group.
            Debug.LogWarning("No camera targets found!");
            return;
        }

        // sorting
        WbCameraTarget selectedTarget;

        foreach (WbCameraTarget target in camTargets)
        {
            // Calling init again appends to the existing lists, so targets can appear twice.
            if (cameraTargets.ContainsKey(target.functionGroup))
            {
                cameraTargets[target.functionGroup].Add(target);
            }
            else
            {
                cameraTargets.Add(target.functionGroup, new List<WbCameraTarget>() { target });
            }
        }

        // select default cameras
        foreach (WbVehicleFunctionGroup funcGroups in cameraTargets.Keys)
        {
            // For each group, the first target flagged as default wins; without one, the first in
            // list order is selected.
            selectedTarget = null;

            foreach (WbCameraTarget camTarget in cameraTargets[funcGroups])
            {
                // choose the first camera as selected by default
                if (selectedTarget == null)
                {
                    selectedTarget = camTarget;
                }

                // change selected target if defined by user
                if (camTarget.defaultTargetForFunctionGroup)
                {
                    selectedTarget = camTarget;
                    break;
                }
            }

            if (selectedTarget != null)
            {
                // Marks the selection only; targets already marked selected keep their flag, so a
                // group can end up with several selected.
                selectedTarget.IsSelected = true;
            }
        }
    }

    // gets the selected target camera
    public WbCameraTarget getSelectedTarget(WbVehicleFunctionGroup functionGroup)
    {
        if (cameraTargets.ContainsKey(functionGroup))
        {
            WbCameraTarget retTarget = null;
            WbCameraTarget trailerTarget = null;

            // get trailer camera target if cam is selected and corresponding camera target is available
            if (WbVehicleManager.CurrentVehicle != null && WbVehicleManager.CurrentVehicle.HasTrailer)
            {
                // With several selected targets, the last vehicle camera that has a trailer
                // equivalent wins.
                foreach (WbCameraTarget camTarget in cameraTargets[functionGroup])
                {
                    // Which one is selected?
                    if (camTarget.IsSelected)
                    {
                        // Only redirect if this is a vehicle camera
                        if (!camTarget.trailerCam)
                        {
                            // Yes, camTarget is selected for this function group

                            // Any equivalent available?
                            if (camTarget.trailerEquivalent != null)
                            {
                                // yes, return that target
                                retTarget = camTarget.trailerEquivalent;
                            }
                        }
                    }
                }

                // did we find a counterpart?
                if (retTarget != null)
                {
                    return retTarget;
                }
            }

            // Was no trailer camera target found, return vehicle target instead
            // lets find the right one
            foreach (WbCameraTarget camTarget in cameraTargets[functionGroup])
            {
                // Which one is selected?
                if (camTarget.IsSelected)
                {
                    // Is this a trailer cam which is supposed to show at a normal truck?
                    if (camTarget.trailerCam)
                    {
                        // assign if has a vehicle counterpart
                        if (camTarget.VehicleEquivalent != null)
                        {
                            retTarget = camTarget.VehicleEquivalent;
                        }
                        else
                        {
                            // return any current selectedCameraTarget of the trailer
                            retTarget = camTarget;
                        }
                    }
                    else
                    {
                        // return the selected camera target
                        retTarget = camTarget; 
                    }
                }
            }

            if (retTarget != null)
            {
                return retTarget;
            }

            // Always null at this point, since trailerTarget is never assigned.
            return trailerTarget;
        }

        Debug.LogWarning("No Camera Target found for function group: " + functionGroup);
        return null;
    }
}
