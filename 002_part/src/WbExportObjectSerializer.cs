/*
 * Turns a Unity object's public fields and settable properties into export definitions by
 * reflection, as editor code. serializeSeparatObject walks a type's members and hands each to
 * serializeField or serializeProperty, which choose by declared type: primitive or
 * utility-approved types become strings, lists and arrays go to serializeCollection or
 * serializeArray, links to scene objects become the guid found in guidConnection, meshes,
 * materials and audio clips become resource IDs, and anything else recurses as a nested object.
 * All resource kinds share the one counter addedResources, which hands each new asset the next ID,
 * while the per-kind dictionaries return the earlier ID for an asset already seen so it is added
 * to resources only once. Textures of materials are also written as DDS files under path through
 * convertToDDS.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEditor;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
/// <summary>
/// All members are static; deriving from Editor, and so from UnityEngine.Object, lets convertToDDS
/// call DestroyImmediate unqualified.
/// </summary>
public class WbExportObjectSerializer : Editor
{
	/// <summary>
	/// Returns null when the component or value is missing or the value is taken as default, so
	/// callers drop the field. Otherwise the name is set and at most one of value, list, resourceID
	/// or separateObject is filled; a generic type other than IList&lt;&gt; or List&lt;&gt; comes
	/// back with only its name.
	/// </summary>
	public static WbExportFieldDefinition serializeField(FieldInfo field, object component, string path, Dictionary<GameObject, string> guidConnection,
														 ref Dictionary<Mesh, int> meshRessources, ref WbExportRessourcesDefinition resources,
														 ref Dictionary<Material, int> materialResources, ref Dictionary<Texture2D, int> textureResources,
														 ref Dictionary<AudioClip, int> audioResources, ref int addedResources)
	{
		WbExportFieldDefinition fieldDef = new WbExportFieldDefinition();
		fieldDef.name = field.Name;
	
		Type objectType = field.FieldType;
		// Equals(null) also catches a destroyed Unity object, whose overloaded equality reports
		// null while the C# reference is still set.
		if(component==null || component.Equals(null))
		{	
			return null;
		}
		object fieldValue = field.GetValue(component);
		if(fieldValue==null||fieldValue.Equals(null))
		{
			return null;
		}
	
		if(isDefault(objectType,fieldValue))
		{
			return null;
		}
		// This test runs before the generic and reference branches, so a type that WbExportUtility
		// accepts is always written as a plain string.
		if(objectType.IsPrimitive||WbExportUtility.checkSerializationOfType(objectType))
		{
			fieldDef.value = WbExportUtility.getString(fieldValue);
		}
		else if(objectType.IsGenericType)
		{
			//if the property is a generic type and its type is IList<T>, take it as a list
			if(objectType.GetGenericTypeDefinition()==typeof(IList<>) || objectType.GetGenericTypeDefinition() == typeof(List<>))
			{
				fieldDef.list = serializeCollection(fieldValue,objectType,path,guidConnection,ref meshRessources,ref resources,ref materialResources,ref textureResources,ref audioResources,ref addedResources);
			}
		}else
		{
			// A link to a scene object is tried first; an empty result means no mapped GameObject,
			// and the asset kinds below are tried. Example: a Transform field whose GameObject is
			// in guidConnection gets that guid as value, while one whose GameObject is unmapped
			// falls through to a nested object.
			string objRefGuid = serializeObjectConnection(fieldValue, objectType, guidConnection, fieldDef, null);
			if(objRefGuid==string.Empty)
			{
				// Types are matched exactly against the declared field type, not the runtime type
				// of the value.
				if(objectType==typeof(Mesh))
				{
					fieldDef.resourceID = serializeMesh(fieldValue,ref meshRessources,ref resources,ref addedResources);
				}else if(objectType == typeof(Material))
				{
					fieldDef.resourceID = serializeMaterial(fieldValue,true,path,ref materialResources,ref textureResources,ref resources,ref addedResources);
				}else if(objectType == typeof(AudioClip))
				{
					fieldDef.resourceID = serializeAudioClip(fieldValue,ref audioResources,ref resources,ref addedResources);
				}else if(objectType.IsArray)
				{
					fieldDef.list = serializeArray(fieldValue,objectType,path,guidConnection,ref meshRessources,ref resources,ref materialResources,ref textureResources,ref audioResources,ref addedResources);
				}else
				{
					fieldDef.separateObject = serializeSeparatObject(fieldValue,objectType,path,guidConnection,ref meshRessources,ref resources,ref materialResources,ref textureResources,ref audioResources,ref addedResources);
				}
			}else
			{
				fieldDef.value = objRefGuid;
			}
		}
		return fieldDef;
	}

	/// <summary>
	/// Reference types are never treated as default; for a value type the boxed value is compared
	/// with a fresh instance from Activator.CreateInstance.
	/// </summary>
	public static bool isDefault(Type type, object value)
	{
		if(type.IsValueType)
		{
			return value == Activator.CreateInstance(type);
		}
		return false;
	}

	public static T GetDefault<T>()
	{
		return default(T);
	}

	/// <summary>
	/// Follows serializeField step for step, with extra filters: properties marked
	/// WbExportRuntimeProperty, one named playbackTime, the float indexer of Color and
	/// RenderTexture values are all left out by returning null.
	/// </summary>
	public static WbExportPropertyDefinition serializeProperty(PropertyInfo property, object component, string path, Dictionary<GameObject, string> guidConnection,
															   ref Dictionary<Mesh, int> meshRessources, ref WbExportRessourcesDefinition resources,
															   ref Dictionary<Material, int> materialResources, ref Dictionary<Texture2D, int> textureResources,
															   ref Dictionary<AudioClip, int> audioResources, ref int addedResources)
	{
		WbExportPropertyDefinition propDef = new WbExportPropertyDefinition();
		propDef.name = property.Name;
		Type objectType = property.PropertyType;
		// The attribute is checked before the getter runs, so a marked property is never read.
		if(Attribute.GetCustomAttribute(property, typeof(WbExportRuntimeProperty)) != null)
		{
			return null;
		}
		if(component==null || component.Equals(null))
		{	
			return null;
		}
		// For an indexer the argument array has one slot per index parameter, each left as null.
		int indexes = property.GetIndexParameters().Length;
		// This name is dropped before its getter is called, on any type.
		if(property.Name == "playbackTime")
		{
			return null;
		}
		object propValue = property.GetValue(component,new object[indexes]);
		if(propValue==null||propValue.Equals(null))
		{
			return null;
		}
		// The value is checked as read; it may be of a subclass of the declared type.
		if(isDefault(objectType,propValue))
		{
			return null;
		}
		if(objectType.IsPrimitive||WbExportUtility.checkSerializationOfType(objectType))
		{	
			// The float indexer named Item on a Color would pass the primitive test, so it is
			// dropped here by name and type.
			if(component.GetType() == typeof(Color) && objectType==typeof(float) && property.Name=="Item")
			{
				return null;
			}
			propDef.value = WbExportUtility.getString(propValue);
		}else if(objectType.IsGenericType)
		{
			//for example if property is a List (Generic type), get the properties of each element
			if(objectType.GetGenericTypeDefinition()==typeof(IList<>) || objectType.GetGenericTypeDefinition()==typeof(List<>))
			{
				propDef.list = serializeCollection(propValue,objectType,path,guidConnection,ref meshRessources,ref resources,ref materialResources,ref textureResources,ref audioResources,ref addedResources);
			}
		}else
		{
			// Passing propDef as the last argument lets a ParticleSystem's parentID land on the
			// property definition.
			string objRefGuid = serializeObjectConnection(propValue, objectType, guidConnection, null, propDef);
			if(objRefGuid==string.Empty)
			{
				if(objectType==typeof(Mesh))
				{
					propDef.resourceID = serializeMesh(propValue,ref meshRessources,ref resources,ref addedResources);
				}else if(objectType == typeof(Material))
				{
					propDef.resourceID = serializeMaterial(propValue,true,path,ref materialResources,ref textureResources,ref resources,ref addedResources);
				}else if(objectType == typeof(AudioClip))
				{
					propDef.resourceID = serializeAudioClip(propValue,ref audioResources,ref resources,ref addedResources);
				}else if(objectType == typeof(RenderTexture))
				{
					// A RenderTexture property is logged and left out instead of being recursed
					// into.
					Debug.Log("RenderTexture not supported yet!");
					return null;
				}else if(objectType.IsArray)
				{
					propDef.list = serializeArray(propValue,objectType,path,guidConnection,ref meshRessources,ref resources,ref materialResources,ref textureResources,ref audioResources,ref addedResources);
				}else
				{
					propDef.separateObject = serializeSeparatObject(propValue,objectType,path,guidConnection,ref meshRessources,ref resources,ref materialResources,ref textureResources,ref audioResources,ref addedResources);
				}
			}else
			{
				propDef.value = objRefGuid;
			}
		}
		return propDef;
	}

	/// <summary>
	/// Records the type's ToString name, then the public instance fields, then the public instance
	/// properties with a public setter, each in reflection order. It never returns null; with a
	/// null object every member returns null and only the type name is kept.
	/// </summary>
	public static WbExportSeparateObjectDefinition serializeSeparatObject(object o,Type type, string path, Dictionary<GameObject, string> guidConnection,
																		  ref Dictionary<Mesh, int> meshRessources, ref WbExportRessourcesDefinition resources,
																		  ref Dictionary<Material, int> materialResources, ref Dictionary<Texture2D, int> textureResources,
																		  ref Dictionary<AudioClip, int> audioResources, ref int addedResources)
	{
		WbExportSeparateObjectDefinition so = new WbExportSeparateObjectDefinition();
	
		so.type=type.ToString();
	
		FieldInfo[] fields  = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
		foreach(FieldInfo field in fields)
		{
			// Inherited WbModSkipExport attributes count as well, since the inherit flag is true.
			if(field.GetCustomAttributes(typeof(WbModSkipExport), true).Length > 0)
			{
				continue;
			}
			WbExportFieldDefinition fieldDef = serializeField(field,o,path,guidConnection,ref meshRessources,ref resources,ref materialResources,ref textureResources,ref audioResources,ref addedResources);
			if(fieldDef!=null)
			{
				so.fields.Add(fieldDef);
			}
		}
	
		PropertyInfo[] properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
		foreach(PropertyInfo property in properties)
		{
			// These names are skipped on every type; on Unity renderers and mesh filters reading
			// them in edit mode would create instance copies, while the shared variants still
			// pass.
			if(property.Name == "mesh" || property.Name == "material" || property.Name == "materials")
			{
				continue;
			}
			if(property.GetCustomAttributes(typeof(WbModSkipExport), true).Length > 0)
			{
				continue;
			}
		
			//only parameters which are free to use
			if(!property.CanWrite)
			{
				continue;
			}
		
			// CanWrite is also true for a non-public setter; GetSetMethod without arguments
			// returns only a public one, so those properties end here.
			MethodInfo setProp = property.GetSetMethod();
			if(setProp == null)
			{
					continue;
			}
			
			WbExportPropertyDefinition propDef = serializeProperty(property,o,path,guidConnection,ref meshRessources,ref resources,ref materialResources,ref textureResources,ref audioResources,ref addedResources);
			if(propDef!=null)
			{
				so.properties.Add(propDef);
			}
		}
		return so;
	}

	/// <summary>
	/// Example: with addedResources at 3 a new mesh gets ID 3 and the counter becomes 4; the same
	/// mesh asked for later returns 3 and adds nothing. The Mesh reference itself is stored in
	/// meshData; no mesh data is written here.
	/// </summary>
	public static int serializeMesh(object mesh, ref Dictionary<Mesh, int> meshRessources,ref WbExportRessourcesDefinition resources, ref int addedResources)
	{
		Mesh m = (Mesh) mesh;
		if(!meshRessources.ContainsKey(m))
		{
			WbExportMeshDefinition meshDef = new WbExportMeshDefinition();
			meshDef.name = m.name;
			int resID = addedResources;
			meshDef.resourceID = resID;
			meshDef.meshData=m;

			resources.meshes.Add(meshDef);
			meshRessources.Add(m,resID);
			addedResources++;
			return resID;
		}
		else
		{
			return meshRessources[m];
		}

	}

	/// <summary>
	/// The shader's properties are listed with ShaderUtil, which is editor only. Texture properties
	/// are exported first, so the material's own ID comes after them. Example: counter at 5 and two
	/// new textures give the textures 5 and 6, the material 7, and leave the counter at 8.
	/// </summary>
	public static int serializeMaterial(object material, bool withTextures, string path, ref Dictionary<UnityEngine.Material, int> materialResources,
										ref Dictionary<UnityEngine.Texture2D, int> textureResources, ref WbExportRessourcesDefinition resources, ref int addedResources)
	{
		UnityEngine.Material mat = (UnityEngine.Material) material;
		if(!materialResources.ContainsKey(mat))
		{
			WbExportMaterialDefinition materialDef = new WbExportMaterialDefinition();
			materialDef.shader = mat.shader.name;
			materialDef.mainTextureOffset = WbExportUtility.getString(mat.mainTextureOffset);
			materialDef.mainTextureScale = WbExportUtility.getString(mat.mainTextureScale);
			materialDef.name = mat.name;
			
			int propertyCount = ShaderUtil.GetPropertyCount(mat.shader);
			
			for(int i=0;i<propertyCount;i++)
			{
				ShaderUtil.ShaderPropertyType type = ShaderUtil.GetPropertyType(mat.shader,i);
				WbExportMaterialPropertyDefinition matPropDef = new WbExportMaterialPropertyDefinition();
				matPropDef.name = ShaderUtil.GetPropertyName(mat.shader,i);
				// The property type is stored as the enum name, such as TexEnv or Color.
				matPropDef.type = ShaderUtil.GetPropertyType(mat.shader,i).ToString();
			
				// With withTextures false a texture property is still added, but with neither
				// value nor resourceID.
				if(type == ShaderUtil.ShaderPropertyType.TexEnv)
				{
					if(withTextures)
					{
						// A property holding no texture, or a texture that isn't a Texture2D,
						// yields null here, and continue leaves the property out of materialDef
						// entirely.
						Texture2D tex2d = mat.GetTexture(matPropDef.name) as Texture2D;
						//we need to cancle if tex2d is null;
						if(tex2d==null) continue;
					
						string assetPath = AssetDatabase.GetAssetPath(tex2d);
						// The importer is switched to uncompressed, readable ARGB32 so GetPixel
						// works during conversion; the change is saved to the asset and triggers a
						// reimport.
						// A texture made at runtime or built in has no importer and is read as it is.
						TextureImporter t = AssetImporter.GetAtPath(assetPath) as TextureImporter;
						bool needReimport = false;
						if(t != null && t.textureFormat != TextureImporterFormat.ARGB32)
						{
							t.textureFormat = TextureImporterFormat.ARGB32;
							needReimport = true;
						}
						if(t != null && !t.isReadable)
						{
							t.isReadable = true;
							needReimport = true;
						}
						if(needReimport)
						{
							AssetDatabase.ImportAsset(assetPath);
						}
						//must be texture2d
						if(tex2d!=null)
						{
							// The DDS file is named after the texture; a new texture whose name is
							// taken gets its resource ID added, so each texture has its own file.
							string ddsName = tex2d.name + ".dds";
							// The renaming test also fires when the file is left from an earlier
							// export. Example: a new texture named rock, rock.dds already present
							// and the counter at 9 give rock_9.dds.
							if(!textureResources.ContainsKey(tex2d) && File.Exists(path + Path.DirectorySeparatorChar + ddsName))
							{
								ddsName = tex2d.name + "_" + addedResources + ".dds";
							}
							// An existing file is reused as it is and never rewritten.
							if(!File.Exists(path + Path.DirectorySeparatorChar + ddsName))
							{
								// A texture that can't be converted is left out, as a missing one is.
								if(!convertToDDS(tex2d,path + Path.DirectorySeparatorChar + ddsName)) continue;
							}
							// A texture already seen reuses its first ID; its file name was fixed
							// then, so the ddsName worked out above is not used for it.
							if(!textureResources.ContainsKey(tex2d))
							{
								WbExportTextureDefinition resTex = new WbExportTextureDefinition();
								resTex.resourceID=addedResources;
								resTex.width=tex2d.width;
								resTex.width=tex2d.width;
								resTex.height=tex2d.height;
								resTex.anisoLevel=tex2d.anisoLevel;
								resTex.alphaIsTransparency=tex2d.alphaIsTransparency;
								resTex.filterMode=tex2d.filterMode;
								resTex.wrapMode=tex2d.wrapMode;
								resTex.format=tex2d.format;
								resTex.name=tex2d.name;
								// Only the file name is stored, relative to path.
								resTex.path=ddsName;
							
								resources.textures.Add(resTex);

								matPropDef.resourceID=addedResources;
								textureResources.Add(tex2d,addedResources);
								addedResources++;
							}else
							{
								matPropDef.resourceID = textureResources[tex2d];
							}
						}
					}
				}else if(type == ShaderUtil.ShaderPropertyType.Color)
				{
					matPropDef.value = WbExportUtility.getString(mat.GetColor(matPropDef.name));
				}else if(type == ShaderUtil.ShaderPropertyType.Float)
				{
					matPropDef.value = WbExportUtility.getString(mat.GetFloat(matPropDef.name));
				}else if(type == ShaderUtil.ShaderPropertyType.Range)
				{
					matPropDef.value = WbExportUtility.getString(mat.GetFloat(matPropDef.name));
				}else if(type == ShaderUtil.ShaderPropertyType.Vector)
				{
					matPropDef.value = WbExportUtility.getString(mat.GetVector(matPropDef.name));
				}
				// Every property that gets this far is added, including texture properties with
				// textures off and types that set no value.
				materialDef.properties.Add(matPropDef);
			}
													
			materialDef.passCount = WbExportUtility.getString(mat.passCount);
			materialDef.renderQueue = WbExportUtility.getString(mat.renderQueue);

			// The material's ID is taken only after its textures have been numbered.
			int resID = addedResources;
			materialDef.resourceID = resID;

			resources.materials.Add(materialDef);
			materialResources.Add(mat,resID);
			addedResources++;
			return resID;
		}else
		{
			return materialResources[mat];
		}
	}

	/// <summary>
	/// Uses the same shared counter as meshes and materials. The format is fixed to wav and the
	/// clip reference is stored; no audio file is written here.
	/// </summary>
	public static int serializeAudioClip(object clip, ref Dictionary<AudioClip, int> audioClipResources, ref WbExportRessourcesDefinition resources, ref int addedResources)
	{	
		UnityEngine.AudioClip audioClip = (UnityEngine.AudioClip) clip;
		if(!audioClipResources.ContainsKey(audioClip))
		{
			WbExportAudioClipDefinition audioClipDef = new WbExportAudioClipDefinition();
			audioClipDef.name = audioClip.name;
			audioClipDef.format = "wav";
			
			int resID = addedResources;
			audioClipDef.resourceID=resID;
			audioClipDef.audioClip=audioClip;
			
			resources.audio.Add(audioClipDef);
			audioClipResources.Add(audioClip,resID);
			addedResources++;
			return resID;
		}
		else
		{
			return audioClipResources[audioClip];
		}
	}

	/// <summary>
	/// Finds the GameObject behind a scene reference and returns its guid from guidConnection, or
	/// an empty string when there is none or it is unmapped. Branches test the declared type in
	/// order and the first match wins. Example: a field declared as Component holding a Rigidbody
	/// matches no branch and returns empty.
	/// </summary>
	public static string serializeObjectConnection(object o, Type objectType, Dictionary<GameObject,string> guidConnection,
												   WbExportFieldDefinition fieldDef, WbExportPropertyDefinition propertyDef)
	{
		GameObject go=null;
		// An empty slot of a list or array links nothing.
		if(o==null || o.Equals(null))
		{
			return string.Empty;
		}
		// IsSubclassOf is strict, so a field declared exactly as MonoBehaviour matches no branch.
		if(objectType.IsSubclassOf(typeof(UnityEngine.MonoBehaviour)))
		{
			UnityEngine.MonoBehaviour mb = (UnityEngine.MonoBehaviour)o;
			go = mb.gameObject;
		}else if(objectType == typeof(UnityEngine.Transform))
		{
			//if its a transform, just take the gameObject of it
			Transform t = (Transform) o;
			go = t.gameObject;
		}else if(objectType == typeof(UnityEngine.GameObject))
		{
			//if its a gameObject, just take it as it is
			go = (GameObject) o;
		}else if(objectType == typeof(UnityEngine.Rigidbody))
		{
			//if its a rigidbody, just take the gameObject of it
			Rigidbody r = (Rigidbody) o;
			go = r.gameObject;
		}else if(objectType == typeof(UnityEngine.WheelCollider))
		{
			WheelCollider w = (WheelCollider)o;
			go = w.gameObject;
		}else if(objectType == typeof(UnityEngine.Collider) || objectType.IsSubclassOf(typeof(UnityEngine.Collider)))
		{
			/*****************************************************
				especially works for MeshColliders with Collider type
			******************************************************/
			Collider c = (Collider) o;
			go = c.gameObject;
		}else if(objectType.IsSubclassOf(typeof(UnityEngine.Collider)))
		{
			Collider c = (Collider) o;
			go = c.gameObject;
		}else if(objectType == typeof(UnityEngine.Renderer) || objectType.IsSubclassOf(typeof(UnityEngine.Renderer)))
		{
			Renderer r = (Renderer) o;
			go = r.gameObject;
		}else if(objectType == typeof(UnityEngine.MeshRenderer))
		{
			MeshRenderer m = (MeshRenderer) o;
			go = m.gameObject;
		}else if(objectType.IsSubclassOf(typeof(UnityEngine.Joint)))
		{
			Joint j = (Joint) o;
			go = j.gameObject;
		}else if(objectType == typeof(UnityEngine.ParticleSystem))
		{
			//if game is ParticleSystem, its parent is a Transform object which contains all the information
			//therefore, take the ParticleSystem object and set a parent gameObject
			ParticleSystem p = (ParticleSystem) o;
			go = p.gameObject;
			// The parent guid is the same one returned below; when both definitions are given only
			// fieldDef receives it.
			if(fieldDef!= null)
			{
				if(guidConnection.ContainsKey(go))
				{
					fieldDef.parentID = guidConnection[go];
				}
			}else if(propertyDef!=null)
			{
				if(guidConnection.ContainsKey(go))
				{
					propertyDef.parentID = guidConnection[go];
				}
			}
		}
	
		// An unmapped GameObject returns empty, so the caller falls back to asset or nested-object
		// handling.
		if(go!=null)
		{
			if(guidConnection.ContainsKey(go))
			{
				return guidConnection[go];
			}
			else
			{
				return string.Empty;
			}
		}else
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// Returns null for an empty collection, leaving the caller's list unset. The element type is
	/// the first generic argument, and values is always created, even when the elements end up as
	/// nested objects.
	/// </summary>
	public static WbExportListDefinition serializeCollection(object o, Type type, string path, Dictionary<GameObject, string> guidConnection,
															 ref Dictionary<Mesh, int> meshRessources, ref WbExportRessourcesDefinition resources,
															 ref Dictionary<Material, int> materialResources, ref Dictionary<Texture2D, int> textureResources,
															 ref Dictionary<AudioClip, int> audioResources, ref int addedResources)
	{
		WbExportListDefinition list = null;
		if(typeof(IDictionary<,>).IsAssignableFrom(type.GetGenericTypeDefinition()))
		{
			Debug.Log("Dictionary not supported yet!");
			return list;
		}
	
		Type listElemType = type.GetGenericArguments()[0];
	
		// The value is read through the non-generic ICollection for its Count and elements.
		ICollection elements = o as System.Collections.ICollection;
	
		if(elements.Count>0)
		{
			list = new WbExportListDefinition();
			list.type = listElemType.ToString();
			list.values = new List<string>();
			if(listElemType.IsPrimitive||WbExportUtility.checkSerializationOfType(listElemType) )
			{
				foreach(object elem in elements)
				{
					list.values.Add(WbExportUtility.getString(elem));	
				}
			}else
			{
				// Only the first element that is set decides the mode: if it maps to a guid, every
				// element is written as a guid, and unmapped ones and empty slots become empty
				// strings; otherwise every element becomes a nested object.
				string elementGuid = string.Empty;
				foreach(object elem in elements)
				{
					if(elem==null || elem.Equals(null)) continue;
					elementGuid = serializeObjectConnection(elem,listElemType,guidConnection,null,null);
					break;
				}
				if(elementGuid != string.Empty)
				{
					foreach(object elem in elements)
					{
						list.values.Add(serializeObjectConnection(elem,listElemType,guidConnection,null,null));
					}
				}
				else
				{
					list.seperateObjects = new List<WbExportSeparateObjectDefinition>();

					// Every element becomes a nested object, and a null element yields one with
					// only its type name, since all its members return null.
					foreach(object elem in elements)
					{
						WbExportSeparateObjectDefinition tempListDef = serializeSeparatObject(elem,listElemType,path,guidConnection,ref meshRessources,ref resources,
																							  ref materialResources,ref textureResources,ref audioResources,ref addedResources);
						if(tempListDef!=null)
						{
							list.seperateObjects.Add(tempListDef);
						}
					}
				}
			}
		}
		
		return list;
	}

	/// <summary>
	/// Same layout as serializeCollection, with the element type from GetElementType; foreach
	/// visits a multidimensional array's elements in one flat run.
	/// </summary>
	public static WbExportListDefinition serializeArray(object o, Type type, string path, Dictionary<GameObject, string> guidConnection, ref Dictionary<Mesh, int> meshRessources,
														ref WbExportRessourcesDefinition resources, ref Dictionary<Material, int> materialResources, ref Dictionary<Texture2D, int> textureResources,
														ref Dictionary<AudioClip, int> audioResources, ref int addedResources)
	{
		WbExportListDefinition list = null;
		Type listElemType = type.GetElementType();
		//there are models in the game data, which have uselss electric big arrays
		if(listElemType == typeof(Material))
		{
			return null;
		}
		
		// An empty array returns null, so the field keeps no list.
		Array elements = o as System.Array;
		if(elements.Length>0)
		{
			list = new WbExportListDefinition();
			list.type = listElemType.ToString();
			list.values = new List<string>();
			
			if(listElemType.IsPrimitive||WbExportUtility.checkSerializationOfType(listElemType) )
			{
				foreach(object elem in elements)
				{
					list.values.Add(WbExportUtility.getString(elem));
				}
			}else
			{
				// Same first-element rule as for collections: a mapped first set element makes the
				// whole array a list of guids.
				string elementGuid = string.Empty;
				foreach(object elem in elements)
				{
					if(elem==null || elem.Equals(null)) continue;
					elementGuid = serializeObjectConnection(elem,listElemType,guidConnection,null,null);
					break;
				}
				if(elementGuid != string.Empty)
				{
					foreach(object elem in elements)
					{
						list.values.Add(serializeObjectConnection(elem,listElemType,guidConnection,null,null));
					}
				}
				else
				{
					list.seperateObjects = new List<WbExportSeparateObjectDefinition>();

					foreach(object elem in elements)
					{
						WbExportSeparateObjectDefinition tempListDef = serializeSeparatObject(elem,listElemType,path,guidConnection,ref meshRessources,ref resources,
																							  ref materialResources,ref textureResources,ref audioResources,ref addedResources);
						if(tempListDef!=null)
						{
							list.seperateObjects.Add(tempListDef);
						}
					}
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Writes the texture as a DDS file at path through DevIL and returns whether loading and
	/// saving both worked. GetPixel needs a readable texture, which serializeMaterial sets up
	/// through the importer before calling here.
	/// </summary>
	public static bool convertToDDS(Texture2D texture, string path)
	{
		uint[] image = new uint[1];
		DevILLoader.ilInit();
		DevILLoader.ilEnable(1536u);
		DevILLoader.ilSetInteger(1539u, 1537u);
		// One DevIL image is generated and bound; all following calls act on it until it is
		// deleted at the end.
		DevILLoader.ilGenImages(1, image);
		DevILLoader.ilBindImage(image[0]);
	
		// Unity converts textures upside down, fix this!
		Texture2D flippedTex = new Texture2D(texture.width, texture.height);
		for (int y = 0; y < texture.height; y++)
		{
			for (int x = 0; x < texture.width; x++)
			{
				// Rows are mirrored. Example: with height 4, source row 0 goes to row 3 and row 1
				// to row 2.
				flippedTex.SetPixel(x, texture.height - y - 1, texture.GetPixel(x, y));
			}
		}
		flippedTex.Apply();
		// The flipped pixels pass to DevIL as an in-memory PNG.
		byte[] bytes = flippedTex.EncodeToPNG();
		// The temporary texture is no asset, so it is freed right away.
		DestroyImmediate(flippedTex);
	
		// A failed load is logged, and then nothing is saved and false is returned.
		bool result = DevILLoader.ilLoadL(0u, bytes, (uint)bytes.Length);
		if (!result)
		{
			Debug.LogWarning("Error! Cannot load image from data");
		}
		DevILLoader.ilSetInteger(1797u, 1802u);
		DevILLoader.ilSaveL(1802u, bytes, (uint)bytes.Length);
		// Short-circuiting skips ilSaveImage when the load failed.
		result = result && DevILLoader.ilSaveImage(path);
		// The image is deleted on success and failure alike.
		DevILLoader.ilDeleteImages(1, image);
		return result;
	}
}
