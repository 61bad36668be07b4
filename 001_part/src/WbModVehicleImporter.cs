/*
 * Loads mod vehicles packaged as zip archives with the .wbvm extension from a folder under
 * streaming assets, and rebuilds them as GameObject hierarchies. Vehicle metadata comes from a
 * per-mod .vmd entry. Import reads a data.wbb entry, creates each object and its components by
 * reflection, then runs ordered passes: link object references by id, add WheelColliders, link
 * references to wheel types, and finally apply local transforms. The static particleConnections
 * dictionary is reset by each import. zipData is filled by loadZipData and its streams are closed
 * by closeZipStreams.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Xml.Serialization;
using System;
using ICSharpCode.SharpZipLib.Zip;

public class WbModVehicleImporter : MonoBehaviour {
	/// <summary>
	/// Ends with a separator so a mod name and extension can be appended directly, as in
	/// modVehiclePath + name + modVehicleExtension.
	/// </summary>
	public static string modVehiclePath = Application.streamingAssetsPath + Path.DirectorySeparatorChar + "ModVehicles" + Path.DirectorySeparatorChar;
	public static string modVehicleExtension = ".wbvm";

	/// <summary>
	/// Maps entry names to open entry streams of the archive last passed to loadZipData;
	/// getFileStreamFromZip reads from it and closeZipStreams closes the streams.
	/// </summary>
	public static Dictionary<string, Stream> zipData = new Dictionary<string, Stream>();
	static ZipFile zipArchive;
	/// <summary>
	/// Maps object ids to particle-system GameObjects created or found during import, so children
	/// marked childOfParticleSystem can locate their parent prefab instance.
	/// </summary>
	public static Dictionary<string, GameObject> particleConnections = new Dictionary<string, GameObject>();

	/// <summary>
	/// True only when both the folder and the file &lt;modName&gt;.wbvm exist; the archive's
	/// contents are not checked.
	/// </summary>
	public static bool isModAvailable(string modName) {
		if (Directory.Exists(modVehiclePath)) {
			if (File.Exists(modVehiclePath + modName + modVehicleExtension)) {
				return true;			
			}
		}
		return false;
	}

	/// <summary>
	/// Returns mod names without extension, e.g. a file Truck.wbvm yields "Truck"; the list is
	/// empty when the folder is missing.
	/// </summary>
	public static List<string> getAvailableModVehicles() {
		List<string> result = new List<string>();

		if (Directory.Exists(modVehiclePath)) {
			string[] pathes = Directory.GetFiles(modVehiclePath, "*" + modVehicleExtension);
			foreach (string path in pathes) {
				result.Add(Path.GetFileNameWithoutExtension(path));
			}
		}
		return result;
	}

	public static void addModVehicleData(string vehicleID, bool alreadyAdded = false, bool overrideExisting = false) {
	}

	public static void removeModVehicleData(string vehicleID) {
		if (!Directory.Exists(modVehiclePath)) {
			return;
		}
	}

	/// <summary>
	/// Reads each archive's &lt;modName&gt;.vmd entry and keys the deserialized data by its
	/// vehicleID. When two mods share an ID, the first one enumerated wins and the other is logged
	/// as a warning.
	/// </summary>
	public static Dictionary<string, WbVehicleData> getAvailableModVehicleData() {
		Dictionary<string, WbVehicleData> result = new Dictionary<string, WbVehicleData> ();
		if (!Directory.Exists(modVehiclePath)) {
			return result;
		}

		string[] files = Directory.GetFiles(modVehiclePath);
		foreach (string file in files) {
			// Exact, case-sensitive comparison, so a file ending in .WBVM is skipped here.
			if (Path.GetExtension(file) == ".wbvm") {
				string modName = Path.GetFileNameWithoutExtension(file);


				MemoryStream ms = getMemoryStreamFromZip(modVehiclePath + modName + modVehicleExtension, modName + ".vmd");
				if (ms != null) {
					if (ms.Length > 0) {
						WbVehicleData data = WbSerializeManager.Deserialize<WbVehicleData> (ms, true, false);
						if (data != null) {
							if (!result.ContainsKey (data.vehicleID)) {
								result.Add (data.vehicleID, data);
							}
							else {
								Debug.LogWarning ("Can't add ModVehicle, ID -" + data.vehicleID + "- already exists");
							}
						}
					}
					// Closed whether or not it held data; an empty stream only skips
					// deserialization.
					ms.Close ();
					System.GC.Collect ();
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the object whose definition has a non-null isRoot, or null when the archive, its
	/// data.wbb entry or the definitions cannot be read. If several definitions set isRoot, the
	/// last one created wins.
	/// </summary>
	public static GameObject import(string modName) {
		particleConnections.Clear();

  	GameObject root = null;

    float time = Time.realtimeSinceStartup;
    #region Resources
    // Passed by ref to every deserializer call of this import, so all objects work on the same
    // resource dictionaries.
    Dictionary<int, Mesh> meshResources = new Dictionary<int, Mesh>();
    Dictionary<int, Material> materialResources = new Dictionary<int, Material>();
    Dictionary<int, Texture2D> textureResources = new Dictionary<int, Texture2D>();
    Dictionary<int, AudioClip> audioResources = new Dictionary<int, AudioClip>();
    #endregion
    // Maps definition ids to created GameObjects; every later pass works only on objects in it, so
    // skipped definitions are never linked or positioned.
    Dictionary<string, GameObject> guidConnection = new Dictionary<string, GameObject>();

    MemoryStream zipDataStream = getMemoryStreamFromZip(modVehiclePath + modName + modVehicleExtension, "data.wbb");
    if (zipDataStream != null) {
      if (zipDataStream.Length > 0) {
				WbExportGameObjectsDefinition goDefinitions = WbSerializeManager.Deserialize<WbExportGameObjectsDefinition>(zipDataStream, true, false);
        if (goDefinitions != null) {
          // Objects whose WheelCollider was held back in the first pass, with their definitions at
          // matching indices for the second pass.
          List<GameObject> gameObjectWithWheelColliders = new List<GameObject>();
          List<WbExportGameObjectDefinition> gameObjectWheelColliderDefs = new List<WbExportGameObjectDefinition>();

          int i = 0;
          foreach (WbExportGameObjectDefinition goDef in goDefinitions.gameObjects) {
            bool hasWheelCollider = false;

            GameObject go = deserializeGameObject(goDef, ref goDefinitions.resources, ref meshResources, ref materialResources, ref textureResources, ref audioResources, false, ref hasWheelCollider, modVehiclePath + modName + modVehicleExtension);
						if (go != null) {
							// With a duplicate id the first object keeps the id; later objects are
							// still created but cannot be referenced or positioned.
							if (!guidConnection.ContainsKey(goDef.id)) {
								guidConnection.Add(goDef.id, go);
							}

							if (goDef.isRoot != null) {
                root = go;
              }

              if (hasWheelCollider) {
                gameObjectWithWheelColliders.Add(go);
                gameObjectWheelColliderDefs.Add(goDef);
              }
            }
            i++;
          }

					// Correct Object - relations
					// Each entry takes the definition whose id is its key; skipped objects have none.
					foreach (KeyValuePair<string, GameObject> go in guidConnection) {
						foreach (WbExportComponentDefinition compDef in goDefinitions.gameObjects.Find(d => d.id == go.Key).components) {
							string[] splittedTypename = compDef.type.Split('.');
							Component c = go.Value.GetComponent(splittedTypename[splittedTypename.Length - 1]);
							correctObjectRelations(c, compDef.fields, compDef.properties, guidConnection, false);
						}
					}

					// WheelColliders are added only after all other components and references are
					// in place, on the same GameObject passed back as wheelCollRef.
					for (int j = 0; j < gameObjectWithWheelColliders.Count; j++) {
            bool hasWheelCollider = false;
            deserializeGameObject(gameObjectWheelColliderDefs[j], ref goDefinitions.resources, ref meshResources, ref materialResources, ref textureResources, ref audioResources, true, ref hasWheelCollider, modVehiclePath + modName + modVehicleExtension, gameObjectWithWheelColliders[j]);
          }

					// Correct WheelCollider - relations
					// This pass links only fields and properties that point at wheel types, now
					// that the WheelColliders exist.
					foreach (KeyValuePair<string, GameObject> go in guidConnection) {
						foreach (WbExportComponentDefinition compDef in goDefinitions.gameObjects.Find(d => d.id == go.Key).components) {
							string[] splittedTypename = compDef.type.Split('.');
							Component c = go.Value.GetComponent(splittedTypename[splittedTypename.Length - 1]);
							correctObjectRelations(c, compDef.fields, compDef.properties, guidConnection, true);
						}
					}

					#region Correct Locations
					// Runs after all reference passes, so if those set a Transform's parent, the
					// stored local values apply relative to it.
					foreach (KeyValuePair<string, GameObject> go in guidConnection) {
						correctPosition(goDefinitions.gameObjects.Find(d => d.id == go.Key), go.Value, guidConnection);
					}

					#endregion
					Debug.Log("Loading of Mod '" + modName + "' in " + (Time.realtimeSinceStartup - time).ToString("F2") + "s");
        }
      }
			zipDataStream.Close ();
    }
    // Runs whether or not the import succeeded, releasing the temporary streams and any assets
    // left unreferenced.
    System.GC.Collect();
    Resources.UnloadUnusedAssets();

    return root;
  }

  /// <summary>
  /// Opens the archive and copies the first file entry whose full name equals extractfileName into
  /// memory in 50 KB chunks. Names compare exactly, including any folder prefix. Returns null when
  /// the entry is absent or any exception occurs, which is logged. The caller must close the
  /// returned stream.
  /// </summary>
  public static MemoryStream getMemoryStreamFromZip (string zipPath, string extractfileName) {
		try {
      using (FileStream fs = File.OpenRead(zipPath)) {
        using (ZipFile zf = new ZipFile(fs)) {
          foreach (ZipEntry zipEntry in zf) {
            if (!zipEntry.IsFile) {
              // Ignore directories
              continue;
            }

            if (zipEntry.Name != extractfileName) {
              continue;
            }

						Stream inputStream = zf.GetInputStream(zipEntry);
            MemoryStream ms = new MemoryStream();
            byte[] buffer = new byte[51200];
            int bytesRead;
						while ((bytesRead = inputStream.Read(buffer, 0, buffer.Length)) > 0) {
              ms.Write(buffer, 0, bytesRead);
            }
            // Rewound so deserializers read from the start rather than from the end left by the
            // copy loop.
            ms.Seek(0, SeekOrigin.Begin);

						inputStream.Close();
						fs.Close();

                        return ms;
          }
				}
      }
    } catch(Exception e) {
			Debug.LogError(e.Message + " | " + e.StackTrace);
		}
    return null;
  }

  /// <summary>
  /// Looks up a stream loaded by loadZipData; returns null and logs when the name is absent, so
  /// callers must check the result.
  /// </summary>
  public static Stream getFileStreamFromZip(string fileName) {
    if (zipData.ContainsKey(fileName)) {
      return zipData[fileName];
    }
    Debug.Log("File " + fileName + " not found");
    return null;
  }

  /// <summary>
  /// The entry streams and the archive stay open here. Use closeZipStreams when done, which closes
  /// both. A repeated entry name makes Add throw, and the archive is closed.
  /// </summary>
  public static void loadZipData(string file) {
    zipData.Clear();

    ZipFile zf = null;
    try {
      FileStream fs = File.OpenRead(file);
      zf = new ZipFile(fs);
      // Kept in a static so closeZipStreams can close it once the entry streams are consumed.
      zipArchive = zf;
      foreach (ZipEntry zipEntry in zf) {
        if (!zipEntry.IsFile) {
          // Ignore directories
          continue;
        }

        Stream inputStream = zf.GetInputStream(zipEntry);
        zipData.Add(zipEntry.Name, inputStream);
      }
    } catch (Exception) {
      if (zf != null) {
        zf.Close();
      }
      throw;
    }
  }

  /// <summary>
  /// The closed streams remain in zipData until the next loadZipData clears it.
  /// </summary>
  public static void closeZipStreams() {
    foreach (Stream stream in zipData.Values) {
      stream.Close();
    }
    if (zipArchive != null) {
      zipArchive.Close();
    }
  }

  /// <summary>
  /// Reads the whole stream from position 0 into an exactly sized array, and restores the original
  /// position afterwards when the stream can seek. The 4096-byte buffer doubles each time it fills
  /// while more data follows. For a 5000-byte stream it fills at 4096, the probe byte grows it to
  /// 8192 with 4097 read, reading continues to 5000, and a 5000-byte copy is returned. A
  /// non-seekable stream is read from its current position.
  /// </summary>
  public static byte[] ReadToEnd(System.IO.Stream stream) {
    long originalPosition = 0;

    if (stream.CanSeek) {
      originalPosition = stream.Position;
      stream.Position = 0;
    }

    try {
      byte[] readBuffer = new byte[4096];

      int totalBytesRead = 0;
      int bytesRead;

      while ((bytesRead = stream.Read(readBuffer, totalBytesRead, readBuffer.Length - totalBytesRead)) > 0) {
        totalBytesRead += bytesRead;

        if (totalBytesRead == readBuffer.Length) {
          // Probes one byte to tell a full buffer from the exact end of the stream; the probed
          // byte is stored at the next index so it is not lost.
          int nextByte = stream.ReadByte();
          if (nextByte != -1) {
            byte[] temp = new byte[readBuffer.Length * 2];
            Buffer.BlockCopy(readBuffer, 0, temp, 0, readBuffer.Length);
            Buffer.SetByte(temp, totalBytesRead, (byte)nextByte);
            readBuffer = temp;
            totalBytesRead++;
          }
        }
      }

      byte[] buffer = readBuffer;
      if (readBuffer.Length != totalBytesRead) {
        buffer = new byte[totalBytesRead];
        Buffer.BlockCopy(readBuffer, 0, buffer, 0, totalBytesRead);
      }
      return buffer;
    } finally {
      if (stream.CanSeek) {
        stream.Position = originalPosition;
      }
    }
  }

  /// <summary>
  /// In the first pass (withWheelCollider false), creates or finds the object and restores every
  /// component except WheelCollider, reporting through hasWheelCollider whether one was held back.
  /// In the second pass it reuses wheelCollRef and restores only WheelCollider components. Returns
  /// null, logging the name, when no object could be made.
  /// </summary>
  public static GameObject deserializeGameObject(WbExportGameObjectDefinition goDef, ref WbExportRessourcesDefinition resources, ref Dictionary<int, Mesh> meshResources, ref Dictionary<int, Material> materialResources,
    ref Dictionary<int, Texture2D> textureResources, ref Dictionary<int, AudioClip> audioResources, bool withWheelCollider, ref bool hasWheelCollider, string modPath, GameObject wheelCollRef = null) {
    GameObject go = null;

		if (!withWheelCollider) {
      // Particle-system objects come from a prefab at Resources/Vehicle/<name>. Their children
      // already exist inside the instantiated prefab and are looked up by name under the parent
      // recorded in particleConnections.
      if (!goDef.hasParticleSystem) {
        go = new GameObject(goDef.name);
			} else {
        if (!goDef.childOfParticleSystem) {
				  GameObject partPrefab = Resources.Load("Vehicle/" + goDef.name) as GameObject;
				  if (partPrefab != null) {
            go = Instantiate(partPrefab) as GameObject;
            // Only a found prefab is recorded, so the children of a missing one are skipped too.
            particleConnections.Add(goDef.id, go);
          }
        } else {
          if (goDef.parentID != string.Empty) {
            if (particleConnections.ContainsKey(goDef.parentID)) {
              GameObject parentParticle = particleConnections[goDef.parentID];
              foreach (Transform t in parentParticle.transform) {
                // The first direct child with a matching name is taken; deeper descendants are not
                // searched.
                if (t.name == goDef.name) {
                  go = t.gameObject;
                  particleConnections.Add(goDef.id, go);
                  break;
                }
              }
            }
          }
        }
      }
    } else {
      go = wheelCollRef;
		}

    if (go == null) {
      Debug.Log("Skipped GameObject " + goDef.name);
      return null;
    }

    go.layer = goDef.layer;
    go.tag = goDef.tag;

    foreach (WbExportComponentDefinition compDef in goDef.components) {
      string[] splittedTypename = compDef.type.Split('.');
      string componentName = splittedTypename[splittedTypename.Length - 1];

      if (!withWheelCollider) {
        if (componentName.Equals("WheelCollider")) {
          hasWheelCollider = true;
          continue;
        }
			} else {
        if (!componentName.Equals("WheelCollider")) {
          continue;
        }
      }

      // The project's own types are found by short name, engine types by their full name in the
      // engine's assembly.
      Type type = Type.GetType(componentName) ?? typeof(Component).Assembly.GetType(compDef.type);
      if (type == null) {
        Debug.Log("Type " + componentName + " does not exist and can't be added.");
        continue;
      }

      // Looked up by short name first, so a component already on the object, such as its Transform
      // or one inside a particle prefab, is filled rather than added again.
      Component component = go.GetComponent(componentName);
      if (component == null) {
        component = go.AddComponent(componentName);
      }

      Type compType = component.GetType();
			// Particle systems keep their prefab settings; none of their exported fields or
			// properties are applied.
			if (compType == typeof(ParticleSystem)) {
        continue;
      }
      #region Fields
      // For each component, fields are applied before properties.
      foreach (WbExportFieldDefinition fieldDef in compDef.fields) {
        WbExportObjectDeserializer.deserializeField(fieldDef, component, compType, ref meshResources, ref resources, ref materialResources,
          ref textureResources, ref audioResources, modPath);
      }
      #endregion

			#region Properties
      foreach (WbExportPropertyDefinition propertyDef in compDef.properties) {
        WbExportObjectDeserializer.deserializeProperty(propertyDef, component, compType, ref meshResources, ref resources, ref materialResources,
          ref textureResources, ref audioResources, modPath);
      }
      #endregion
    }

    // Reset because Instantiate appends "(Clone)" to a prefab instance's name.
    go.name = goDef.name;

    return go;
  }

	#region CorrectObject-Relation
	/// <summary>
	/// Turns id strings stored in obj's fields and properties into references to objects in
	/// guidConnection. A single value is resolved by getConnectedObject. Generic lists of
	/// references are appended to, arrays are rebuilt, and lists or arrays of separate objects
	/// recurse into each element. With onlyWheelColliders set, only targets typed WheelCollider,
	/// WbVehicleWheel or WbTrailerWheel are touched. Ids missing from guidConnection are ignored.
	/// </summary>
	public static void correctObjectRelations(System.Object obj, List<WbExportFieldDefinition> fields, List<WbExportPropertyDefinition> properties, Dictionary<string, GameObject> guidConnection, bool onlyWheelColliders) {
		// Equals(null) also catches a Unity object that compares equal to null though the
		// reference is set, such as a destroyed or missing component.
		if (obj == null || obj.Equals(null)) {
			return;
		}
		Type type = obj.GetType();

		#region Properties
		foreach (WbExportPropertyDefinition propDef in properties) {
			PropertyInfo propInfo = type.GetProperty(propDef.name);
			if (propInfo == null || propInfo.Equals(null)) {
				continue;
			}

			Type propType = propInfo.PropertyType;
			if (propDef.value != null) {
				if (onlyWheelColliders && propType != typeof(WheelCollider) && propType != typeof(WbVehicleWheel) && propType != typeof(WbTrailerWheel)) {
					continue;
				}

				if (guidConnection.ContainsKey(propDef.value)) {
					System.Object connectedObj = getConnectedObject(propType, propDef.value, guidConnection, propDef.parentID);
					if (connectedObj != null) {
						propInfo.SetValue(obj, connectedObj, null);
					}
				}
			} else {
				if (propType.IsGenericType && propDef.list != null) {
					if (typeof(IDictionary<,>).IsAssignableFrom(propType.GetGenericTypeDefinition())) {
						continue;
					}

					Type subType = propType.GetGenericArguments()[0];
					// Lists of primitives, or of types for which
					// WbExportUtility.checkSerializationOfType returns true, are skipped; only
					// reference lists are linked here.
					if (subType.IsPrimitive || WbExportUtility.checkSerializationOfType(subType)) {
						continue;
					}

					if (onlyWheelColliders && subType != typeof(WheelCollider) && subType != typeof(WbVehicleWheel) && subType != typeof(WbTrailerWheel)) {
						continue;
					}

					List<string> values = propDef.list.values;
					if (values.Count > 0) {
						// Resolved objects are appended to the list the member already holds; a
						// new list is created only when none exists and at least one id is known.
						System.Object list = propInfo.GetValue(obj, null);
						foreach (string val in values) {
							if (guidConnection.ContainsKey(val)) {

								if (list == null) {
									list = Activator.CreateInstance(propType);
								}

								System.Object connectedObj = getConnectedObject(subType, val, guidConnection, propDef.parentID);
								if (connectedObj != null) {
									list.GetType().GetMethod("Add").Invoke(list, new System.Object[] { connectedObj });
								}
							}
						}
						propInfo.SetValue(obj, list, null);
					} else {
						if (propDef.list.seperateObjects.Count > 0) {
							// Definitions are paired with existing elements by index: the first
							// definition fixes up list[0], the second list[1], and so on; null
							// elements are skipped.
							IList list = propInfo.GetValue(obj, null) as IList;
							if (list != null) {
								if (list.Count > 0) {
									List<WbExportSeparateObjectDefinition> objects = propDef.list.seperateObjects;
									int j = 0;
									foreach (WbExportSeparateObjectDefinition soDef in objects) {
										if (list[j] != null) {
											correctObjectRelations(list[j], soDef.fields, soDef.properties, guidConnection, onlyWheelColliders);
										}
										j++;
									}
								}
							}
						}
					}
				}
			}
		}
		#endregion

		#region Fields
		foreach (WbExportFieldDefinition fieldDef in fields) {
			FieldInfo fieldInfo = type.GetField(fieldDef.name);
			if (fieldInfo == null) {
				continue;
			}

			Type fieldType = fieldInfo.FieldType;
			if (fieldDef.value != null) {
				if (onlyWheelColliders && fieldType != typeof(WheelCollider) && fieldType != typeof(WbVehicleWheel) && fieldType != typeof(WbTrailerWheel)) {
					continue;
				}
				if (guidConnection.ContainsKey(fieldDef.value)) {
					System.Object connectedObj = getConnectedObject(fieldType, fieldDef.value, guidConnection, fieldDef.parentID);
					fieldInfo.SetValue(obj, connectedObj);
				}
			} else {
				if (fieldType.IsGenericType && fieldDef.list != null) {
					if (typeof(IDictionary<,>).IsAssignableFrom(fieldType.GetGenericTypeDefinition())) {
						Debug.Log("Dictionary not supported yet!");
						continue;
					}

					Type subType = fieldType.GetGenericArguments()[0];
					if (subType.IsPrimitive || WbExportUtility.checkSerializationOfType(subType)) {
						continue;
					}

					if (onlyWheelColliders && subType != typeof(WheelCollider) && subType != typeof(WbVehicleWheel) && subType != typeof(WbTrailerWheel)) {
						continue;
					}

					List<string> values = fieldDef.list.values;
					if (values.Count > 0) {
						System.Object list = fieldInfo.GetValue(obj);
						foreach (string val in values) {
							if (guidConnection.ContainsKey(val)) {
								if (list == null) {
									list = Activator.CreateInstance(fieldType);
								}

								System.Object connectedObj = getConnectedObject(subType, val, guidConnection, fieldDef.parentID);
								list.GetType().GetMethod("Add").Invoke(list, new System.Object[] { connectedObj });
							}
						}
						fieldInfo.SetValue(obj, list);
					} else {
						if (fieldDef.list.seperateObjects.Count > 0) {
							IList list = fieldInfo.GetValue(obj) as IList;
							if (list != null) {
								if (list.Count > 0) {
									List<WbExportSeparateObjectDefinition> objects = fieldDef.list.seperateObjects;
									int j = 0;
									foreach (WbExportSeparateObjectDefinition soDef in objects) {
										if (list[j] != null) {
											correctObjectRelations(list[j], soDef.fields, soDef.properties, guidConnection, onlyWheelColliders);
										}
										j++;
									}
								}
							}
						}
					}
				} else {
					if (fieldType.IsArray && fieldDef.list != null) {
						Type elementType = fieldType.GetElementType();

						// Equivalent to: in the wheel pass, skip unless the element type is one of
						// the three wheel types.
						if ((onlyWheelColliders && (elementType != typeof(WheelCollider))) && (onlyWheelColliders && (elementType != typeof(WbVehicleWheel))) && (onlyWheelColliders && (elementType != typeof(WbTrailerWheel)))) {
							continue;
						}

						if (elementType.IsPrimitive || WbExportUtility.checkSerializationOfType(elementType)) {
							continue;
						}

						List<string> values = fieldDef.list.values;
						if (values.Count > 0) {
							// The array is rebuilt at the length of the id list, and unknown ids
							// leave a null slot so positions match the export: ids [a, x, b] with
							// x unknown give [A, null, B].
							Array arr = Array.CreateInstance(elementType, values.Count);
							int i = 0;
							foreach (string val in values) {
								if (guidConnection.ContainsKey(val)) {
									System.Object connectedObj = getConnectedObject(elementType, val, guidConnection, fieldDef.parentID);
									if (connectedObj != null) {
										arr.SetValue(connectedObj, i);
									}
								}
								i++;
							}

							fieldInfo.SetValue(obj, arr);
						} else {
							if (fieldDef.list.seperateObjects.Count > 0) {
								Array list = fieldInfo.GetValue(obj) as Array;
								if (list != null) {
									if (list.Length > 0) {
										List<WbExportSeparateObjectDefinition> objects = fieldDef.list.seperateObjects;
										int j = 0;
										foreach (WbExportSeparateObjectDefinition soDef in objects) {
											System.Object compValue = list.GetValue(j);
											if (compValue != null) {
												correctObjectRelations(compValue, soDef.fields, soDef.properties, guidConnection, onlyWheelColliders);
											}

											j++;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Finds the definition's Transform component, resets its local position and rotation, then
	/// applies whichever of localPosition, localRotation and localScale the definition stores,
	/// converted by WbExportUtility.getValue. It stops after the first Transform and passes over
	/// other components.
	/// </summary>
	public static void correctPosition(WbExportGameObjectDefinition goDef, GameObject go, Dictionary<string, GameObject> guidConnection) {
		foreach (WbExportComponentDefinition compDef in goDef.components) {
			string[] splittedTypename = compDef.type.Split('.');
			Component c = go.GetComponent(splittedTypename[splittedTypename.Length - 1]);

			Type type = c.GetType();
			if (type == typeof(Transform)) {
				PropertyInfo propLocalPos = type.GetProperty("localPosition");
				PropertyInfo propLocalRot = type.GetProperty("localRotation");
				PropertyInfo propLocalScale = type.GetProperty("localScale");

				propLocalPos.SetValue(c, Vector3.zero, null);
				propLocalRot.SetValue(c, Quaternion.identity, null);
				propLocalScale.SetValue(c, Vector3.zero, null);

				foreach (WbExportPropertyDefinition propDef in compDef.properties) {
					PropertyInfo propInfo = type.GetProperty(propDef.name);

					switch (propDef.name) {
						case "localPosition":
							propInfo.SetValue(c, WbExportUtility.getValue(propDef.value, propInfo.PropertyType), null);
							break;
						case "localRotation":
							propInfo.SetValue(c, WbExportUtility.getValue(propDef.value, propInfo.PropertyType), null);
							break;
						case "localScale":
							propInfo.SetValue(c, WbExportUtility.getValue(propDef.value, propInfo.PropertyType), null);
							break;
					}
				}
				break;
			}
		}
	}

  /// <summary>
  /// Maps a target type to the matching object on the GameObject registered under guid: the
  /// GameObject itself, its Transform, or a component. Specific types are tested before their
  /// bases, so a BoxCollider request is answered before the general Collider branch. Collider and
  /// joint subclasses resolve to the component of the listed base type, and unlisted types give
  /// null. The guid must be in guidConnection, which every caller checks first.
  /// </summary>
  public static System.Object getConnectedObject(Type objectType, string guid, Dictionary<string, GameObject> guidConnection, string parentID) {
    if (objectType.IsSubclassOf(typeof(MonoBehaviour))) {
      return guidConnection[guid].GetComponent(objectType);
    } else if (objectType == typeof(Transform)) {
      return guidConnection[guid].transform;
    } else if (objectType == typeof(GameObject)) {
      return guidConnection[guid];
    } else if (objectType == typeof(Rigidbody)) {
      return guidConnection[guid].rigidbody;
    } else if (objectType == typeof(WheelCollider)) {
      return guidConnection[guid].GetComponent<WheelCollider>();
    } else if (objectType == typeof(BoxCollider) || objectType.IsSubclassOf(typeof(BoxCollider))) {
      return guidConnection[guid].GetComponent<BoxCollider>();
    } else if (objectType == typeof(SphereCollider) || objectType.IsSubclassOf(typeof(SphereCollider))) {
      return guidConnection[guid].GetComponent<SphereCollider>();
    } else if (objectType == typeof(MeshCollider) || objectType.IsSubclassOf(typeof(MeshCollider))) {
      return guidConnection[guid].GetComponent<MeshCollider>();
    } else if (objectType == typeof(CapsuleCollider) || objectType.IsSubclassOf(typeof(CapsuleCollider))) {
      return guidConnection[guid].GetComponent<CapsuleCollider>();
    } else if (objectType == typeof(Collider) || objectType.IsSubclassOf(typeof(Collider))) {
      return guidConnection[guid].collider;
    } else if (objectType == typeof(MeshRenderer)) {
      return guidConnection[guid].GetComponent<MeshRenderer>();
    } else if (objectType == typeof(Renderer)) {
      return guidConnection[guid].renderer;
    } else if (objectType == typeof(ConfigurableJoint)) {
      return guidConnection[guid].GetComponent<ConfigurableJoint>();
    } else if (objectType == typeof(HingeJoint)) {
      return guidConnection[guid].GetComponent<HingeJoint>();
    } else if (objectType == typeof(FixedJoint)) {
      return guidConnection[guid].GetComponent<FixedJoint>();
		} else if (objectType == typeof(Joint) || objectType.IsSubclassOf(typeof(Joint))) {
			return guidConnection[guid].GetComponent<Joint>();
		} else if (objectType == typeof(ParticleSystem)) {
			ParticleSystem ps = guidConnection[guid].GetComponent<ParticleSystem>();
			if (ps == null) {
				Debug.Log("could not find particle system");
			}
		    return ps;
		}

    return null;
  }
  #endregion
}
