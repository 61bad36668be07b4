/*
 * Exports a GameObject hierarchy from the Unity editor into a zip archive, and checks that
 * hierarchy for setup problems beforehand. export gives every object in the hierarchy a fresh Guid
 * and serializes each one through serializeGameObject. serializeGameObject reads the public fields
 * and writable properties of each component by reflection and passes them to
 * WbExportObjectSerializer, sharing one set of resource dictionaries for the whole export. The
 * result is written as data.wbb in a temp folder, that folder is zipped into a .wbvm file and then
 * deleted. For a WbVehicle, export first ensures a vehicle ID, writes a .vmd file and adds
 * PhotonView and WbSyncVehicle for the duration of the export. CheckMod fills the shared static
 * error lists and can correct some settings instead of reporting them.
 */
using System;

using System.Collections.Generic;
using System.Reflection;
using System.IO;

using UnityEngine;
using UnityEditor;

using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// Every member is static, so the routines are called without an inspector instance.
/// </summary>
public class WbModExporterEditor : Editor
{
    /// <summary>
    /// errors and errorGameObjects are parallel lists, and AddError is the only place in this class
    /// that appends to them. errorGameObjects[i] is the object for errors[i], or null when a
    /// message has no object. CheckMod clears both at its start, so they hold only the latest
    /// check.
    /// </summary>
    public static List<string> errors = new List<string>();
    public static List<GameObject> errorGameObjects = new List<GameObject>();

    /*
     * VEHICLE EXPORT
     */ 
    public static string export(GameObject gameObject, string path, bool showProgressBar = false)
    {
        // Passed by ref into serializeGameObject and on to the serializer, so one counter is
        // shared by every object in the export.
        int addedResources = 0;

        // These asset-to-int maps live for the whole export and are passed by ref, so each
        // serializeGameObject call sees the entries added for earlier objects.
        Dictionary<Mesh, int> meshResources = new Dictionary<Mesh, int>();
        Dictionary<Material, int> materialResources = new Dictionary<Material, int>();
        Dictionary<Texture2D, int> textureResources = new Dictionary<Texture2D, int>();
        Dictionary<AudioClip, int> audioResources = new Dictionary<AudioClip, int>();
        
        // Maps each object in the hierarchy to its Guid. serializeGameObject uses it to resolve
        // parent IDs, and the serializer receives it as well.
        Dictionary<GameObject, string> guidConnection = new Dictionary<GameObject, string>();

        string name = gameObject.name;
        // Default temp folder. For example, path "C:/Out" with object "Truck" gives
        // "C:/Out/Truck_TempExportData". For a vehicle, name and folder are replaced by the
        // VehicleID below.
        string tempPath = path + Path.DirectorySeparatorChar + name + "_TempExportData";

        WbVehicle vehicle = gameObject.GetComponent<WbVehicle>();
        if (vehicle != null)
        {         
            // Get or create vehicleID
            if (vehicle.VehicleID == string.Empty)
            {
                // A name is only required when no ID exists yet. Returning here leaves no folder
                // or component behind, because neither has been created at this point.
                if (vehicle.VehicleName == string.Empty)
                {
                    EditorUtility.DisplayDialog("No vehicle name", "Please define a vehicle name!", "Ok");
                    return string.Empty;
                }
                else
                {
                    // For example, VehicleName "Big Truck" becomes "BigTruck_" followed by a new
                    // Guid string. The ID is stored on the vehicle, so later exports reuse it
                    // instead of creating another.
                    vehicle.VehicleID = vehicle.VehicleName.Replace(" ", string.Empty) + "_" + Guid.NewGuid().ToString();
                }
            }
            // From here on the .vmd file, the archive name and the returned value all use the
            // VehicleID.
            name = vehicle.VehicleID;
            tempPath = path + Path.DirectorySeparatorChar + name + "_TempExportData";

            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }

            // Get & Save vehicle data
            WbVehicleData vehicleData = vehicle.vehicleData;
            // The fields are filled on vehicleData and then assigned back to the vehicle before
            // the .vmd file is written.
            vehicleData.vehicleID = vehicle.VehicleID;

            // Without a vehicleTrigger, the bounds keep whatever values vehicleData already held.
            if (vehicle.vehicleTrigger != null)
            {
                vehicleData.boundsCenter = vehicle.vehicleTrigger.center;
                vehicleData.boundsSize = vehicle.vehicleTrigger.size;
            }
            // Preview names follow from the ID, for example "BigTruck_<guid>.png" and
            // "BigTruck_<guid>Thumb.png".
            vehicleData.vehiclePreviewName = vehicle.VehicleID + ".png";
            vehicleData.vehiclePreviewThumbnailName = vehicle.VehicleID + "Thumb.png";
            vehicleData.vehicleFunctions = vehicle.vehicleFunctions;
            vehicleData.isStatic = vehicle.vehicleType == WbVehicleType.Static;
            // The spawn type is forced to MASTER_ROOM, both here and on the vehicle itself,
            // whatever it was before.
            vehicleData.vehicleSpawnType = WbVehicleSpawnType.MASTER_ROOM;

            if (vehicle.vehicleData.previewImage != null)
            {
                // EncodeToPNG needs a CPU-readable texture. The importer is therefore set to
                // readable and ARGB32, and each change reimports the asset. These import settings
                // stay changed after the export.
                string textureAssetPath = AssetDatabase.GetAssetPath(vehicle.vehicleData.previewImage);
                TextureImporter importer = AssetImporter.GetAtPath(textureAssetPath) as TextureImporter;
                if (importer.isReadable == false)
                {
                    importer.isReadable = true;
                    AssetDatabase.ImportAsset(textureAssetPath);
                }
                if (importer.textureFormat != TextureImporterFormat.ARGB32)
                {
                    importer.textureFormat = TextureImporterFormat.ARGB32;
                    AssetDatabase.ImportAsset(textureAssetPath);
                }
                // The preview travels as a Base64 PNG string inside the vehicle data, so it ends
                // up in the .vmd file.
                vehicle.vehicleData.previewImageString = Convert.ToBase64String(vehicle.vehicleData.previewImage.EncodeToPNG());
            }
            vehicle.vehicleData = vehicleData;
            vehicle.vehicleSpawnType = WbVehicleSpawnType.MASTER_ROOM;
            // The .vmd file is written into the temp folder before the hierarchy is serialized, so
            // it is zipped together with data.wbb.
            WbSerializeManager.Serialize(vehicle.vehicleData, tempPath + Path.DirectorySeparatorChar + name + ".vmd", false, true);

            // Add PhotonView & SyncVehicle
            PhotonView photonView = gameObject.GetOrAddComponent<PhotonView>();
            // Both components are added to the root before serialization, so they are exported
            // with it. ObservedComponents is replaced by a list holding only syncVehicle, and
            // ownership is set to Takeover. Both components are removed again at the end of
            // export.
            WbSyncVehicle syncVehicle = gameObject.GetOrAddComponent<WbSyncVehicle>();
            syncVehicle.pview = photonView;
            syncVehicle.pview.ObservedComponents = new List<Component>();
            syncVehicle.pview.ObservedComponents.Add(syncVehicle);
            syncVehicle.pview.ownershipTransfer = OwnershipOption.Takeover;
            vehicle.syncVehicle = syncVehicle;
        }

        // Saved so the root name can be restored after zipping, on success and on a zip failure.
        string rootGameObjectName = gameObject.name;

        // Passing true includes inactive objects. The result also includes the root's own
        // Transform, so the root gets a Guid like every child.
        Transform[] allChildTransforms = gameObject.transform.GetComponentsInChildren<Transform>(true);

        // Check for creating directory
        if (!Directory.Exists (tempPath)) {
			// For a non-vehicle object this is where the temp folder is first created.
			Directory.CreateDirectory(tempPath);
		}

        // Preparements for data writing
        WbExportGameObjectsDefinition exportGameObjects = new WbExportGameObjectsDefinition();   

        // Create Guids & Dictionary
        foreach (Transform child in allChildTransforms)
        {
            // Guids are new on every export, so object IDs differ between two exports of the same
            // hierarchy. Each Transform belongs to exactly one GameObject, so Add never meets a
            // duplicate key.
            guidConnection.Add(child.gameObject, Guid.NewGuid().ToString());
        }

        // Write a temporary gameobject file to our directory
        int maxItems = guidConnection.Count;
        // Used for the progress text. For example, with 10 objects the fourth object shows "3 of
        // 10" at 0.3.
        int currentItem = 0;

        // Any exception while serializing aborts the whole export; nothing is zipped.
        try
        {
            foreach (KeyValuePair<GameObject, string> entry in guidConnection)
            {
                // Show progress bar
                if (showProgressBar)
                {
                    EditorUtility.DisplayProgressBar("Exporting '" +
                        name + "'", "Processing object '" +
                        entry.Key.name + "' (" + currentItem + " of " + maxItems + ")", ((float)currentItem) / maxItems);
                }

                // Get parent id
                string parentId = string.Empty;
                // The root's parent lies outside the hierarchy and is not in guidConnection, so
                // the root keeps an empty parentId.
                Transform parent = entry.Key.transform.parent;
                if (parent != null && guidConnection.ContainsKey(parent.gameObject))
                {
                    parentId = guidConnection[parent.gameObject];
                }

                // Serialize object
                WbExportGameObjectDefinition gameObjectDefinition = serializeGameObject(entry.Key, entry.Value, tempPath, guidConnection, false, ref exportGameObjects.resources, ref meshResources, ref materialResources, ref textureResources, ref audioResources, ref addedResources, parentId);
                exportGameObjects.gameObjects.Add(gameObjectDefinition);

                // Only the object passed to export is marked isRoot.
                if (entry.Key == gameObject)
                {
                    gameObjectDefinition.isRoot = true;
                }
  
                currentItem++;
            }
        }
        catch (Exception ex)
        {
            // Returns an empty string on failure, the same result as a missing vehicle name, so
            // callers can treat an empty result as "nothing exported". The progress bar, the temp
            // folder and the added sync components are cleared first, as after an export.
            EditorUtility.DisplayDialog("Error", "Error while exporting. Please look in the Unity Console for errors!", "OK");
            Debug.Log("Error while exporting: " + ex.Message + "\n" + ex.InnerException);
            if (showProgressBar) { EditorUtility.ClearProgressBar(); }
            Directory.Delete(tempPath, true);
            if (gameObject.GetComponent<PhotonView>() != null) { DestroyImmediate(gameObject.GetComponent<PhotonView>()); }
            if (gameObject.GetComponent<WbSyncVehicle>() != null) { DestroyImmediate(gameObject.GetComponent<WbSyncVehicle>()); }
            return string.Empty;
        }
        // Every object definition, together with the shared resources collected during the loop,
        // is written in one binary file.
        WbSerializeManager.Serialize(exportGameObjects, tempPath + Path.DirectorySeparatorChar + "data.wbb", false, WbSerializeMethod.Binary);

        // Zip file data
        string folderName = tempPath;

        // Both streams are declared outside the try so the catch can close whichever one was
        // opened.
        FileStream fsOut = null;
        ZipOutputStream zipStream = null;
        try
        {
            fsOut = File.Create (path + Path.DirectorySeparatorChar + name + ".wbvm");
			zipStream = new ZipOutputStream (fsOut);
			// Level 0 stores entries without compression.
			zipStream.SetLevel (0);

            DirectoryInfo di = new DirectoryInfo(folderName);
            // Every .meta file in the temp folder, including subfolders, is deleted so none is
            // added to the archive.
            FileInfo[] metaItems = di.GetFiles("*.meta", SearchOption.AllDirectories);

            foreach (FileInfo fi in metaItems)
            {
                fi.Delete();
            }

            // Compress folder
            int folderOffset = folderName.Length + (folderName.EndsWith("\\") ? 0 : 1);
			CompressFolder(folderName, zipStream, folderOffset);
			
			zipStream.IsStreamOwner = true; // Makes the Close also Close the underlying stream
			zipStream.Close();
            fsOut.Close();
        }
        catch (Exception ex)
        {
            // Either stream may still be null here, depending on where the failure happened.
            if (zipStream != null) { zipStream.Close(); }
            if (fsOut != null) { fsOut.Close(); }
            gameObject.name = rootGameObjectName;
            // The archive is missing or broken: reported, and the empty result tells the caller.
            EditorUtility.DisplayDialog("Error", "Error while exporting. Please look in the Unity Console for errors!", "OK");
            Debug.Log("Error while exporting: " + ex.Message + "\n" + ex.InnerException);
            // An empty name becomes the return value, which reports the failure. The temp folder
            // and component cleanup below still run.
            name = string.Empty;
        }

        // Reached after a successful zip and after a zip failure alike.
        Directory.Delete(tempPath, true);

        // Clear progress bar & Name revert back
        if (showProgressBar)
        {
            EditorUtility.ClearProgressBar();
        }
        gameObject.name = rootGameObjectName;

        // Remove vehicleyComponents
        PhotonView viewComponent = gameObject.GetComponent<PhotonView>();
        // Any PhotonView or WbSyncVehicle on the root is removed here, including ones that were
        // there before the export.
        WbSyncVehicle vehicleComponent = gameObject.GetComponent<WbSyncVehicle>();
        if (viewComponent != null)
        {
            DestroyImmediate(viewComponent);
        }

        if (vehicleComponent != null)
        {
            DestroyImmediate(vehicleComponent);
        }

        // Returns the VehicleID for a vehicle, or the object name otherwise, and an empty string
        // on a zip failure.
        return name;
    }

    /// <summary>
    /// Returns true when problems were found and false for a null object, in which case onFinished
    /// is not called. With fixCommonProblems, the rigidbody, trigger-collider and hook-priority
    /// settings are corrected instead of reported. All other checks still report.
    /// </summary>
    public static bool CheckMod(GameObject gameObject, bool fixCommonProblems = false, Action onFinished = null)
    {
        if (gameObject == null)
        {
            return false;
        }

        errors.Clear();
        errorGameObjects.Clear();

        // VehicleData checks
        WbVehicle vehicle = gameObject.GetComponent<WbVehicle>();
        if (vehicle != null)
        {
            // A missing name only matters when there is no ID yet, because export builds the ID
            // from the name.
            if (vehicle.VehicleID == string.Empty && vehicle.VehicleName == string.Empty)
            {
                AddError("No vehicle name defined in WbVehicle!", vehicle.gameObject);
            }

            if (vehicle.drivingParent == null)
            {
                AddError("No drivingparent reference set on WbVehicle", vehicle.gameObject);
            }
            else
            {
                // Rigidbody checks
                Rigidbody rb = vehicle.drivingParent.GetComponent<Rigidbody>();
                if (rb == null)
                {
                    AddError("Driving has no rigidbody", vehicle.drivingParent.gameObject);
                }
                else
                {
                    // Fix mode always turns gravity on. Non-static vehicles get a non-kinematic,
                    // interpolated body; static ones get a kinematic body.
                    if (fixCommonProblems)
                    {
                        rb.useGravity = true;
                        if (vehicle.vehicleType != WbVehicleType.Static)
                        {
                            rb.isKinematic = false;
                            rb.interpolation = RigidbodyInterpolation.Interpolate;
                        }
                        else
                        {
                            rb.isKinematic = true;
                        }
                    }
                    else
                    {
                        if (!rb.useGravity)
                        {
                            AddError("Driving rigidbody: 'Use gravity' not enabled", rb.gameObject);
                        }
                        if (vehicle.vehicleType != WbVehicleType.Static)
                        {
                            if (rb.isKinematic)
                            {
                                AddError("Driving rigidbody: 'Is kinematic' is enabled but should be disabled.", rb.gameObject);
                            }
                            if (rb.interpolation != RigidbodyInterpolation.Interpolate)
                            {
                                AddError("Driving rigidbody: Interpolation not set to 'Interpolate'.", rb.gameObject);
                            }
                        }
                        else
                        {
                            if (!rb.isKinematic)
                            {
                                AddError("Driving rigidbody: 'Is kinematic' is disabled but should be enabled for static vehicles.", rb.gameObject);
                            }
                        }
                    }
                }
            }

            // Without the true argument, inactive movement components are not checked. The
            // sub-wheel and collider checks below do include inactive objects.
            WbMovementComponent[] movementComponents = gameObject.GetComponentsInChildren<WbMovementComponent>();
            for (int i = 0; i < movementComponents.Length; i++)
            {
                if (string.IsNullOrEmpty(movementComponents[i].buttonLeftDefaultKey))
                {
                    AddError("MovementComponent: Button left default key is not defined.", movementComponents[i].gameObject);
                }
                if (string.IsNullOrEmpty(movementComponents[i].buttonRightDefaultKey))
                {
                    AddError("MovementComponent: Button right default key is not defined.", movementComponents[i].gameObject);
                }
            }

            WbVehicleSubWheel[] subWheels = gameObject.GetComponentsInChildren<WbVehicleSubWheel>(true);
            for (int i = 0; i < subWheels.Length;i++ )
            {
                if (subWheels[i].updateVisuals && subWheels[i].referenceWheelMesh == null)
                {
                    AddError("WbVehicleSubWheel: If 'Update Visuals' is enabled, a reference wheel mesh has to be defined.", subWheels[i].gameObject);
                }
            }

            MeshRenderer[] meshRenderers = gameObject.GetComponentsInChildren<MeshRenderer>();
            for (int i = 0; i < meshRenderers.Length; i++)
            {
                // More than one material gives one error per renderer. In addition, every null
                // slot adds its own error.
                if (meshRenderers[i].sharedMaterials.Length > 1)
                {
                    AddError("MeshRenderer: Mutliple materials on a meshrenderer are not supported.", meshRenderers[i].gameObject);
                }

                for (int j = 0; j < meshRenderers[i].sharedMaterials.Length; j++)
                {
                    if (meshRenderers[i].sharedMaterials[j] == null)
                    {
                        AddError("MeshRenderer: A material is null. Check missing materials!", meshRenderers[i].gameObject);
                    }
                }
            }

            // --------------------- Triggers ------------------

            WbVehicleTrigger vehicleTrigger = gameObject.GetComponentInChildren<WbVehicleTrigger>();
            // Only the first WbVehicleTrigger found in the hierarchy is checked.
            if (vehicleTrigger != null)
            {
                if (vehicleTrigger.vehicle == null && vehicleTrigger.trailer == null)
                {
                    // Reported without an object, so the matching errorGameObjects entry is null.
                    AddError("WbVehicleTrigger : No vehicle defined. Please press 'Find Vehicle/Trailer' button!");
                }

                BoxCollider box = vehicleTrigger.gameObject.GetComponent<BoxCollider>();
                if (box != null)
                {
                    if (fixCommonProblems)
                    {
                        box.isTrigger = true;
                        // In fix mode the trigger flag and the layer are set directly, so neither
                        // is reported.
                        box.gameObject.layer = LayerMask.NameToLayer("VehicleTrigger");
                    }
                    else
                    {
                        if (!box.isTrigger)
                        {
                            AddError("WbVehicleTrigger: Box collider 'is Trigger' is disabled but should be enabled.", box.gameObject);
                        }
                        if (box.gameObject.layer != LayerMask.NameToLayer("VehicleTrigger"))
                        {
                            AddError("WbVehicleTrigger: Layer of box collider is not set to 'VehicleTrigger'.", box.gameObject);
                        }
                    }
                }
                else
                {
                    AddError("WbVehicleTrigger: No box collider found.", vehicleTrigger.gameObject);
                }
            }
            else
            {
                AddError("Could not find a WbVehicleTrigger script on the vehicle. Please have a look into the documentation for this.");
            }

            WbContextTriggerVehicle vehicleContextTrigger = gameObject.GetComponentInChildren<WbContextTriggerVehicle>();
            if (vehicleContextTrigger != null)
            {
                BoxCollider box = vehicleContextTrigger.gameObject.GetComponent<BoxCollider>();
                if (box != null)
                {
                    if (fixCommonProblems)
                    {
                        box.isTrigger = true;
                        box.gameObject.layer = LayerMask.NameToLayer("CharacterTrigger");
                    }
                    else
                    {
                        if (!box.isTrigger)
                        {
                            AddError("WbContextTriggerVehicle: Box collider 'is Trigger' is disabled but should be enabled.", box.gameObject);
                        }
                        if (box.gameObject.layer != LayerMask.NameToLayer("CharacterTrigger"))
                        {
                            AddError("WbContextTriggerVehicle: Layer of box collider is not set to 'CharacterTrigger'.", box.gameObject);
                        }
                    }
                }
                else
                {
                    AddError("WbContextTriggerVehicle: No box collider found.", vehicleContextTrigger.gameObject);
                }
            }
            else
            {
                AddError("Could not find a WbContextTriggerVehicle. So you only can enter that vehicle over the menu.");
            }
        }

        // Covers every collider in the whole hierarchy, including inactive ones and objects that
        // are not vehicles.
        Collider[] colliders = gameObject.GetComponentsInChildren<Collider>(true);
        for (int i = 0; i < colliders.Length;i++ )
        {
            // The exact type comparison skips only WheelCollider. Any other non-trigger collider
            // on layer 0 is reported.
            if (colliders[i].GetType() == typeof(WheelCollider))
            {
                continue;
            }

            if (!colliders[i].isTrigger && colliders[i].gameObject.layer == 0)
            {
                AddError("Collider: Collider with default layer detected. Use 'VehicleComponentPlayer00' for Rotation/Translation Components and 'VehicleParts' for any other collider.", colliders[i].gameObject);
            }
        }

        // GetComponentInChildren searches this object and its children, the vehicle's parts.
        WbHookMovementComponent hookMovementComponent = gameObject.GetComponentInChildren<WbHookMovementComponent>();
        WbHookComponent hookComponent = gameObject.GetComponentInChildren<WbHookComponent>();

        if (hookComponent != null && hookMovementComponent != null)
        {
            // For example, hook priority 5 and movement priority 5 fail the check, and fix mode
            // sets the hook priority to 6.
            if (hookComponent.componentPriority <= hookMovementComponent.componentPriority)
            {
                if (fixCommonProblems)
                {
                    hookComponent.componentPriority = hookMovementComponent.componentPriority + 1;
                }
                else
                {
                    AddError("WbHookComponent: Component priority (" + hookComponent.componentPriority + ") has to be higher the component priority of WbHookMovementComponent (" + hookMovementComponent.componentPriority + ").", hookComponent.gameObject);
                }
            }
        }

        WbVehicleComponent[] vehicleComponents = gameObject.GetComponentsInChildren<WbVehicleComponent>();
        for (int i = 0; i < vehicleComponents.Length;i++ )
        {
            // Every vehicle component still set to Undefined is reported with its concrete type
            // name.
            if (vehicleComponents[i].functionGroup == WbVehicleFunctionGroup.Undefined)
            {
                AddError(vehicleComponents[i].GetType() + ": No function group defined.", vehicleComponents[i].gameObject);
            }
        }

        if (onFinished != null)
        {
            onFinished();
        }

        return errors.Count > 0;
    }

    /// <summary>
    /// Appends to both lists together so their indices stay aligned.
    /// </summary>
    private static void AddError(string error, GameObject go = null) 
    {
        errors.Add(error);
        errorGameObjects.Add(go);
    }

    // Compresses an entire folder with its content
    private static void CompressFolder(string path, ZipOutputStream zipStream, int folderOffset)
    {
        // Files of a folder are written before its subfolders are processed. The same offset is
        // used at every level, so a nested file keeps its subfolder, for example "sub/file".
        string[] files = Directory.GetFiles (path);
	
		foreach (string filename in files) {
			
			FileInfo fi = new FileInfo (filename);

			string entryName = filename.Substring (folderOffset);
			// CleanName turns the relative file path into zip entry form.
			entryName = ZipEntry.CleanName (entryName);
			ZipEntry newEntry = new ZipEntry (entryName);
			newEntry.DateTime = fi.LastWriteTime;
			newEntry.Size = fi.Length;
			
			zipStream.PutNextEntry (newEntry);
			
			// Each file is copied into the current entry through a 4096-byte buffer, and the entry
			// is closed before the next one starts.
			byte[] buffer = new byte[4096];
			using (FileStream streamReader = File.OpenRead(filename)) {
				StreamUtils.Copy (streamReader, zipStream, buffer);
			}
			zipStream.CloseEntry ();
		}
	
		string[] folders = Directory.GetDirectories (path);
		foreach (string folder in folders) {
			CompressFolder (folder, zipStream, folderOffset);
		}
    }

    /*
     * Method for getting serializing a gameobject
     */ 
    public static WbExportGameObjectDefinition serializeGameObject(GameObject go, string guid, string path, Dictionary<GameObject, string> guidConnection, bool withTextures, ref WbExportRessourcesDefinition resources, ref Dictionary<Mesh, int> meshResources, ref Dictionary<Material, int> materialResources, ref Dictionary<Texture2D, int> textureResources, ref Dictionary<AudioClip, int> audioResources, ref int addedResources, string parentId)
    {
        // Builds the definition for a single object: its ID, name, layer, tag, parent ID and one
        // component definition per exported component.
        WbExportGameObjectDefinition gameObjectDefinition = new WbExportGameObjectDefinition();
        gameObjectDefinition.id = guid;
        gameObjectDefinition.name = go.name;
        gameObjectDefinition.layer = go.layer;
        gameObjectDefinition.tag = go.tag;

        // Resolved from guidConnection, so the root and any object whose parent is outside the
        // hierarchy keep no parentID.
        if (go.transform.parent != null && guidConnection.ContainsKey(go.transform.parent.gameObject))
        {
            gameObjectDefinition.parentID = guidConnection[go.transform.parent.gameObject];
        }

        // The list includes the Transform, so it is exported like any other component.
        Component[] components = go.GetComponents<Component>();
        for (int i = 0; i < components.Length; i++)
        {
            Type cType = components[i].GetType();
            WbExportComponentDefinition cDef = new WbExportComponentDefinition();
            cDef.type = cType.ToString();

            // A ParticleSystem is not reflected and gets no component definition. It only sets
            // hasParticleSystem, plus childOfParticleSystem when the parent also has one.
            if (cType == typeof(ParticleSystem))
            {
                if (go.transform.parent != null && go.transform.parent.gameObject.GetComponent<ParticleSystem>() != null)
                {
                    gameObjectDefinition.childOfParticleSystem = true;
                }
                gameObjectDefinition.hasParticleSystem = true;
                    
            }
            else
            {
                // Let's go to all fields with get set
                FieldInfo[] fields = cType.GetFields(BindingFlags.Public | BindingFlags.Instance);
                foreach (FieldInfo info in fields)
                {
                    // Fields named mesh, material or materials are skipped only when the
                    // component's exact type is Renderer, MeshFilter or MeshCollider.
                    if ((cType == typeof(Renderer) || cType == typeof(MeshFilter) || cType == typeof(MeshCollider)) && 
                        (info.Name == "mesh" || info.Name == "material" || info.Name == "materials") )
                    {
                        continue;
                    }

                    // Attribute skip
                    if (info.GetCustomAttributes(typeof(WbModSkipExport), true).Length > 0)
                    {
                        continue;
                    }

                    // A null result means the serializer produced nothing for this field, and the
                    // field is left out.
                    WbExportFieldDefinition fieldDefinition = WbExportObjectSerializer.serializeField(info, components[i], path, guidConnection, ref meshResources, ref resources, ref materialResources, ref textureResources, ref audioResources, ref addedResources);

                    if (fieldDefinition != null)
                    {
                        cDef.fields.Add(fieldDefinition);
                    }
                }

                PropertyInfo[] properties = cType.GetProperties(BindingFlags.Public | BindingFlags.Instance);
                foreach (PropertyInfo info in properties)
                {

                    // Properties with these names are skipped on every component type, unlike the
                    // fields above.
                    if (info.Name == "mesh" || info.Name == "material" || info.Name == "materials")
                    {
                        continue;
                    }

                    // Attribute skip
                    if (info.GetCustomAttributes(typeof(WbModSkipExport), true).Length > 0)
                    {
                        continue;
                    }

                    // GetSetMethod returns only a public setter. A property that is writable only
                    // through a private setter is therefore skipped as well.
                    if (!info.CanWrite)
                    {
                        continue;
                    }
                    MethodInfo method = info.GetSetMethod();
                    if (method == null)
                    {
                        continue;
                    }
                    WbExportPropertyDefinition propertyDefinition = WbExportObjectSerializer.serializeProperty(info, components[i], path, guidConnection, ref meshResources, ref resources, ref materialResources, ref textureResources, ref audioResources, ref addedResources);

                    if (propertyDefinition != null)
                    {
                        cDef.properties.Add(propertyDefinition);
                    }
                }

                // Only reached for non-particle components, so each reflected component adds
                // exactly one definition.
                gameObjectDefinition.components.Add(cDef);
            }
        }

        return gameObjectDefinition;
    }
}
