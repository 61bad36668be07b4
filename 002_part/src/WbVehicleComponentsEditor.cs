/*
 * Unity editor window that collects vehicle and trailer roots from the current selection, lists
 * each root's child WbVehicleComponent objects, lets the user re-sort them and, outside play mode,
 * edit their componentPriority. getComponents fills the vehicle and trailer lists and the
 * components map, then sizes the per-entry foldout arrays to match. OnGUI reads all of that state
 * on every redraw, indexing the foldout arrays in step with the lists. Clicking a component's
 * button selects its GameObject in the editor.
 */
using UnityEngine;
using UnityEditor;
using System.Collections.Generic;
using System.Linq;


public class WbVehicleComponentsEditor : EditorWindow {
	
	public static WbVehicleComponentsEditor window;
	private float width;
	private bool foldoutVehicle = false;
	private bool foldoutTrailer = false;
	/// <summary>
	/// One expanded flag per entry of vehicle, at the same index; getComponents reallocates it
	/// whenever the list is rebuilt so the lengths stay equal.
	/// </summary>
	private bool[] foldoutVehicles;
	private bool[] foldoutTrailers;
	
	private WbVehicle tmpVehicle;
	private WbTrailer tmpTrailer;
	
	Vector2 scrollPos = Vector2.zero;
	
	
	
	
	private List<WbVehicle> vehicle = new List<WbVehicle>();
	private List<WbTrailer> trailer = new List<WbTrailer>();

	/// <summary>
	/// Vehicles and trailers share this one map, keyed by VehicleName, so a trailer and a vehicle
	/// with the same name also share one entry.
	/// </summary>
	private Dictionary<string, List<WbVehicleComponent>> components = new Dictionary<string, List<WbVehicleComponent>> ();
	
	
	/// <summary>
	/// GetWindow returns the existing window of this type if one is open, otherwise creates it, and
	/// the result is kept in the static field.
	/// </summary>
	public static void openWindow() {
		window = (WbVehicleComponentsEditor)EditorWindow.GetWindow(typeof(WbVehicleComponentsEditor));
	}
	
	public void OnGUI() {
		if(Application.isPlaying) EditorGUILayout.HelpBox("Only in Editormode", MessageType.Warning);
		
		// Boxes are sized from this width: outer boxes get width minus 25 and per-vehicle boxes
		// width minus 30, so nested boxes sit inside the outer one.
		width = Screen.width;

		if(GUILayout.Button("Get VehicleData from Selection", GUILayout.Height(20))) {
			Debug.Log("Getting VehicleData...");
			getComponents();
		}

		scrollPos = EditorGUILayout.BeginScrollView(scrollPos);
		
		if(vehicle != null) {
			using(new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.Width(width - 25))) {
				foldoutVehicle = WbEditorGUI.Foldout(foldoutVehicle, "Vehicles");
				if(foldoutVehicle) {
				
					// j walks foldoutVehicles alongside the foreach and is raised for every
					// vehicle, collapsed or not, so flag j always belongs to vehicle j.
					int j = 0;
				
					foreach(WbVehicle currentVehicle in vehicle) {
						using(new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.Width(width - 30))) {
						
							foldoutVehicles[j] = WbEditorGUI.Foldout(foldoutVehicles[j], currentVehicle.VehicleName);
						
							// The body is drawn only when the entry is expanded and a component
							// list exists under its name.
							if(foldoutVehicles[j] && components.ContainsKey(currentVehicle.VehicleName)) {
							
								using(new WbEditorGUIHorizontalBlock()) {
								GUI.color = Color.gray;
									if(GUILayout.Button("Sort by Priority", GUILayout.Height(15))) {
										// The sort helpers sort in place and hand back the same
										// list, so this assignment stores the same reference
										// again.
										components[currentVehicle.VehicleName] = SortComponentsByPriority(components[currentVehicle.VehicleName]);
									}
									if(GUILayout.Button("Sort by Type", GUILayout.Height(15))) {
										components[currentVehicle.VehicleName] = SortComponentsByType(components[currentVehicle.VehicleName]);
									}
									if(GUILayout.Button("Sort by Name", GUILayout.Height(15))) {
										components[currentVehicle.VehicleName] = SortComponentsByName(components[currentVehicle.VehicleName]);
									}
								GUI.color = Color.white;
								}

								foreach(WbVehicleComponent component in components[currentVehicle.VehicleName]) {
									using(new WbEditorGUIHorizontalBlock()) {
										if(GUILayout.Button(component.GetType().ToString() + " (" + component.name + ")", GUILayout.Width(300))) {
											Selection.activeGameObject = component.gameObject;
										}
										
										// In play mode the slider is only displayed and its result
										// is dropped, so priorities can be edited only in edit
										// mode.
										if(Application.isPlaying) {
											EditorGUILayout.IntSlider(component.componentPriority, 0, 200);
										} else { 
											component.componentPriority = EditorGUILayout.IntSlider(component.componentPriority, 0, 200);
										}
									
									}
								}
							}
						}
						j++;
					}
				}
			}
		}
		
		// Same layout as the vehicle section, using foldoutTrailers with its own counter k.
		if(trailer != null) {
			using(new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.Width(width - 25))) {
				foldoutTrailer = WbEditorGUI.Foldout(foldoutTrailer, "Trailer");
				if(foldoutTrailer) {
				
					int k = 0;
				
					foreach(WbTrailer currentTrailer in trailer) {
						using(new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.Width(width - 30))) {
						
							foldoutTrailers[k] = WbEditorGUI.Foldout(foldoutTrailers[k], currentTrailer.VehicleName);
						
							if(foldoutTrailers[k] && components.ContainsKey(currentTrailer.VehicleName)) {
								
								using(new WbEditorGUIHorizontalBlock()) {
									GUI.color = Color.gray;
									if(GUILayout.Button("Sort by Priority", GUILayout.Height(15))) {
										components[currentTrailer.VehicleName] = SortComponentsByPriority(components[currentTrailer.VehicleName]);
									}
									if(GUILayout.Button("Sort by Type", GUILayout.Height(15))) {
										components[currentTrailer.VehicleName] = SortComponentsByType(components[currentTrailer.VehicleName]);
									}
									if(GUILayout.Button("Sort by Name", GUILayout.Height(15))) {
										components[currentTrailer.VehicleName] = SortComponentsByName(components[currentTrailer.VehicleName]);
									}
									GUI.color = Color.white;
								}
								
								foreach(WbVehicleComponent component in components[currentTrailer.VehicleName]) {
									using(new WbEditorGUIHorizontalBlock()) {
										if(GUILayout.Button(component.GetType().ToString() + " (" + component.name + ")", GUILayout.Width(300))) {
											Selection.activeGameObject = component.gameObject;
										}
										
										if(Application.isPlaying) {
											EditorGUILayout.IntSlider(component.componentPriority, 0, 200);
										} else { 
											component.componentPriority = EditorGUILayout.IntSlider(component.componentPriority, 0, 200);
										}
									
									}
								}
							}
						}
						k++;
					}
				}
			}
		}
		
		EditorGUILayout.EndScrollView();
	}
	
	private void getComponents() {
		// This early return leaves the previous lists and map untouched, so the last results stay
		// on screen.
		if(Selection.transforms == null) {
			Debug.Log("Select a VehicelRoot");
			return;
		}
		
		vehicle.Clear();
		trailer.Clear();
		components.Clear();
		
		foreach(Transform currentTransform in Selection.transforms) {
			// Only the selected transforms themselves are checked, not their children, and a
			// transform with a WbVehicle is never also added as a trailer.
			if(currentTransform.GetComponent<WbVehicle>() != null) {
				tmpVehicle = currentTransform.GetComponent<WbVehicle>();
				vehicle.Add(tmpVehicle); 
				// Parts are keyed by VehicleName, so of two selected roots with the same name both
				// list the parts of the later one.
				components[tmpVehicle.VehicleName] = tmpVehicle.GetComponentsInChildren<WbVehicleComponent>().ToList();
				// Lists start in ascending priority; for priorities 50, 10 and 200 the order
				// becomes 10, 50, 200.
				components[tmpVehicle.VehicleName] = SortComponentsByPriority(components[tmpVehicle.VehicleName]); 
			} else if(currentTransform.GetComponent<WbTrailer>() != null) {
				tmpTrailer = currentTransform.GetComponent<WbTrailer>();
				trailer.Add(tmpTrailer);
				components[tmpTrailer.VehicleName] = tmpTrailer.GetComponentsInChildren<WbVehicleComponent>().ToList();
				components[tmpTrailer.VehicleName] = SortComponentsByPriority(components[tmpTrailer.VehicleName]); 
			}
		}

		// Fresh arrays hold only false, so every entry and both sections start collapsed after
		// each scan.
		foldoutVehicles = new bool[vehicle.Count];
		foldoutTrailers = new bool[trailer.Count];
		foldoutVehicle = false;
		foldoutTrailer = false;
	}

	private List<WbVehicleComponent> SortComponentsByPriority(List<WbVehicleComponent> list) {
		// List.Sort is not stable, so components with equal priority may change places between
		// sorts.
		list.Sort((c1,c2) => c1.componentPriority.CompareTo(c2.componentPriority));

		return list;
	}

	private List<WbVehicleComponent> SortComponentsByType(List<WbVehicleComponent> list) {
		// Orders by the full type name string, so types are grouped alphabetically by that name.
		list.Sort((c1,c2) => c1.GetType().ToString().CompareTo(c2.GetType().ToString()));

		return list;
	}

	private List<WbVehicleComponent> SortComponentsByName(List<WbVehicleComponent> list) {
		// Orders by the GameObject name of each component.
		list.Sort((c1,c2) => c1.name.CompareTo(c2.name));

		return list;
	}
	
}
