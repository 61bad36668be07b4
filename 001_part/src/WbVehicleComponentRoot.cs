/*
 * Gathers the vehicle components on this object's direct children and moves them between the
 * owner's drivingParent and this object. initComponent skips duplicates and any child that is
 * itself a component root, leaving that subtree to its own root. parentComponents and
 * unparentComponents reparent only when the parent differs, and always call the matching hook on
 * each component.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbVehicleComponentRoot : WbVehicleComponent {

	public WbVehicleComponentRoot() {
		
	}
	
	private List<WbVehicleComponent> childComponents = new List<WbVehicleComponent>();
	
	public override void initComponent() {
		foreach(Transform tf in uncachedTransform) {
			WbVehicleComponent[] comps = tf.GetComponents<WbVehicleComponent>();
			foreach(WbVehicleComponent comp in comps) {
				if(!childComponents.Contains(comp) && comp.GetComponent<WbVehicleComponentRoot>() == null) {
					childComponents.Add(comp);
				}
			}
		}
	}
	
	public void parentComponents() {
		if(!isVehicle) {
			foreach(WbVehicleComponent comp in childComponents) {
				if(comp.transform.parent != trailer.drivingParent) {
					comp.transform.parent = trailer.drivingParent;
				}
				comp.onParentComponent(trailer.drivingParent);
			}
		} else {
			foreach(WbVehicleComponent comp in childComponents) {
				if(comp.transform.parent != vehicle.drivingParent) {
					comp.transform.parent = vehicle.drivingParent;
				}
				comp.onParentComponent(vehicle.drivingParent);
			}
		}
	}
	
	public void unparentComponents() {
		foreach(WbVehicleComponent comp in childComponents) {
			if(comp.transform.parent != transform) {
				comp.transform.parent = transform;
			}
			comp.onUnparentComponent(transform);
		}
	}
}
