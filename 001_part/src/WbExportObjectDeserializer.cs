/*
 * Rebuilds saved object state onto live objects by reflection, working recursively from a stored
 * field or property definition down to nested objects, lists and arrays. deserializeField and
 * deserializeProperty pick a path by the member's runtime type: plain values are converted
 * directly, lists and arrays go through deserializeCollection and deserializeArray, and any other
 * object is created and filled by calling back into the two member methods. Meshes, materials,
 * textures and audio clips are looked up by resource ID in the shared resources definition and
 * stored in the caller's dictionaries, so each ID is built at most once for all members that refer
 * to it. Members whose type refers to other scene objects are left alone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using UnityEngine;

using Object = UnityEngine.Object;

/// <summary>
/// All members are static, so the deserializer works without an instance being attached to a
/// GameObject.
/// </summary>
public class WbExportObjectDeserializer : MonoBehaviour
{
    /// <summary>
    /// Deserializes a field
    /// </summary>
    /// <param name="fieldDefinition">The field definition with the saved value</param>
    /// <param name="component">The object on which the field should be set</param>
    /// <param name="componentType">The type of the object</param>
    /// <param name="meshResources">Mesh resources</param>
    /// <param name="resources">External resources</param>
    /// <param name="materialResources">Material resources</param>
    /// <param name="textureResources">Texture resources</param>
    /// <param name="audioResources">Audio resources</param>
    public static void deserializeField(WbExportFieldDefinition fieldDefinition, object component, Type componentType, ref Dictionary<int, Mesh> meshResources, ref WbExportRessourcesDefinition resources, ref Dictionary<int, Material> materialResources, ref Dictionary<int, Texture2D> textureResources, ref Dictionary<int, AudioClip> audioResources, string modPath)
    {
        // Equals(null) also catches a UnityEngine.Object that has been destroyed, since Unity
        // overrides equality so such objects compare equal to null.
        if (component == null || component.Equals(null)) return;
        // GetField with only a name finds public fields only, so a saved name with no matching
        // public field is skipped without a message.
        FieldInfo fieldInfo = componentType.GetField(fieldDefinition.name);
        if (fieldInfo == null || fieldInfo.Equals(null)) return;
        Type type = fieldInfo.FieldType;
        if (type == null || type.Equals(null)) return;
        // Primitives, and types the utility accepts as directly serializable, are rebuilt from the
        // stored value string in one step and need no resource lookup or recursion.
        if (type.IsPrimitive || WbExportUtility.checkSerializationOfType(type))
        {
            fieldInfo.SetValue(component, WbExportUtility.getValue(fieldDefinition.value, type));
        }
        else if (!checkObjectConnection(type))
        {
            // Only IList<T> and List<T> generics are handled; any other generic field type falls
            // through with nothing set and nothing logged.
            if (type.IsGenericType)
            {
                // The current field value is passed in, but deserializeCollection always returns a
                // newly created List when the definition has a list, so the old contents are
                // replaced rather than merged.
                if (type.GetGenericTypeDefinition() == typeof(IList<>) || type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    object listToFill = deserializeCollection(fieldDefinition.list, type, fieldInfo.GetValue(component), ref meshResources, ref resources, ref materialResources, ref textureResources, ref audioResources, modPath);
                    fieldInfo.SetValue(component, listToFill);
                }
            }
            else
            {
                // Mesh, Material and AudioClip fields hold only a resource ID; the asset itself is
                // built from, or reused out of, the shared resource tables.
                if (type == typeof(Mesh))
                {
                    // resourceID is nullable, and reading Value on an empty one throws, so a Mesh,
                    // Material or AudioClip definition must carry an ID.
                    int resourcesID = fieldDefinition.resourceID.Value;
                    Mesh mesh = deserializeMesh(resourcesID, ref meshResources, ref resources);
                    fieldInfo.SetValue(component, mesh);
                }
                else if (type == typeof(Material))
                {
                    int resourcesID = fieldDefinition.resourceID.Value;
                    Material mat = deserializeMaterial(resourcesID, ref materialResources, ref textureResources, ref resources, modPath);
                    fieldInfo.SetValue(component, mat);
                }
                else if (type == typeof(AudioClip))
                {
                    int resourcesID = fieldDefinition.resourceID.Value;
                    AudioClip clip = deserializeAudioClip(resourcesID, ref audioResources, ref resources);
                    fieldInfo.SetValue(component, clip);
                }
                else if (type.IsArray)
                {
                    // deserializeArray returns the existing array when there is nothing to
                    // rebuild; the field keeps its value whenever the result is null.
                    object listToFill = deserializeArray(fieldDefinition.list, type, (Array)fieldInfo.GetValue(component), ref meshResources, ref resources, ref materialResources, ref textureResources, ref audioResources, modPath);
                    if (listToFill != null)
                    {
                        fieldInfo.SetValue(component, listToFill);
                    }
                }
                else
                {
                    // Any other type is rebuilt only if the definition holds a nested object
                    // definition of its own fields and properties; otherwise a message is logged
                    // and the field is left alone.
                    WbExportSeparateObjectDefinition separateObject = fieldDefinition.separateObject;
                    if (separateObject != null && !separateObject.Equals(null))
                    {
                        object value = null;
                        // RenderTexture and Texture2D are built with explicit size arguments,
                        // because Activator.CreateInstance(type) needs a public parameterless
                        // constructor.
                        if (type == typeof(RenderTexture))
                        {
                            value = new RenderTexture(1, 1, 1);
                        }
                        else if (type == typeof(Texture2D))
                        {
                            value = new Texture2D(0, 0);
                        }
                        else
                        {
                            // For any other type, Activator.CreateInstance needs a public
                            // parameterless constructor, or the call throws.
                            value = Activator.CreateInstance(type);
                        }
                        // The new value is stored, read back and filled, then stored again. For a
                        // struct, GetValue returns a boxed copy that the nested calls change in
                        // place, and the final SetValue writes that copy back; for a class, all of
                        // these steps see the same object.
                        fieldInfo.SetValue(component, value);
                        var currentValue = fieldInfo.GetValue(component);
                        foreach (WbExportFieldDefinition field in separateObject.fields)
                        {
                            // Nested members are filled against the declared field type rather
                            // than the runtime type of the value.
                            deserializeField(field, currentValue, type, ref meshResources, ref resources, ref materialResources, ref textureResources, ref audioResources, modPath);
                        }
                        foreach (WbExportPropertyDefinition property in separateObject.properties)
                        {
                            deserializeProperty(property, currentValue, type, ref meshResources, ref resources, ref materialResources, ref textureResources, ref audioResources, modPath);
                        }
                        // Without this write-back, changes made to a boxed struct copy would be
                        // lost, because the field would still hold the default value stored above.
                        fieldInfo.SetValue(component, currentValue);
                    }
                    else
                    {
                        UnityEngine.Debug.Log("Type " + type + " of field " + fieldInfo.Name + " on component '" + component.GetType() + "' not supported yet.");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Deserializes a property
    /// </summary>
    /// <param name="propertyDefinition">The property definition with the saved value</param>
    /// <param name="component">The object on which the property should be set</param>
    /// <param name="componentType">The type of the object</param>
    /// <param name="meshResources">Mesh resources</param>
    /// <param name="resources">External resources</param>
    /// <param name="materialResources">Material resources</param>
    /// <param name="textureResources">Texture resources</param>
    /// <param name="audioResources">Audio resources</param>
    public static void deserializeProperty(WbExportPropertyDefinition propertyDefinition, object component, Type componentType, ref Dictionary<int, Mesh> meshResources, ref WbExportRessourcesDefinition resources, ref Dictionary<int, Material> materialResources, ref Dictionary<int, Texture2D> textureResources, ref Dictionary<int, AudioClip> audioResources, string modPath)
    {
        // Mirrors deserializeField for properties, but adds skips for runtime-only properties, the
        // network view ID and a texture's size, and catches errors on plain value sets.
        if (component == null || component.Equals(null)) return;
        if (componentType == null || componentType.Equals(null)) return;
        PropertyInfo propertyInfo = componentType.GetProperty(propertyDefinition.name);
        if (propertyInfo == null || propertyInfo.Equals(null)) return;
        // Properties carrying the WbExportRuntimeProperty attribute are never restored, even when
        // a saved value exists.
        if (Attribute.GetCustomAttribute(propertyInfo, typeof(WbExportRuntimeProperty)) != null) return;
        // A PhotonView's viewID is not restored from saved data, so a loaded view keeps the ID it
        // already has.
        if (component.GetType() == typeof(PhotonView) && propertyDefinition.name == "viewID") return;

        Type type = propertyInfo.PropertyType;
        if (type.IsPrimitive || WbExportUtility.checkSerializationOfType(type))
        {
            // A Texture2D's width and height are not set through these properties; the texture
            // keeps the size it was created with.
            if (componentType == typeof(Texture2D))
            {
                if (propertyInfo.Name == "width" || propertyInfo.Name == "height") return;
            }
            // A failing setter is logged with the component, type, property and both the raw and
            // the converted value, and the loop goes on, so one bad property does not stop the
            // rest of the object.
            try
            {
                propertyInfo.SetValue(component, WbExportUtility.getValue(propertyDefinition.value, type), null);
            }
            catch (Exception e)
            {
                Debug.LogError(component + " | " + componentType + " | " + propertyInfo.Name + " | " + type + " | " + propertyDefinition.value+ " | " + WbExportUtility.getValue(propertyDefinition.value, type) + "\n" + e.Message);
            }
        }
        else if (!checkObjectConnection(type))
        {
            // As with fields, only IList<T> and List<T> generics are rebuilt, and other generic
            // property types are skipped without a message.
            if (type.IsGenericType)
            {
                if (type.GetGenericTypeDefinition() == typeof(IList<>) || type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    object listToFill = deserializeCollection(propertyDefinition.list, type, propertyInfo.GetValue(component, null), ref meshResources, ref resources, ref materialResources, ref textureResources, ref audioResources, modPath);
                    propertyInfo.SetValue(component, listToFill, null);
                }
            }
            else
            {
                if (type == typeof(Mesh))
                {
                    int resourcesID = propertyDefinition.resourceID.Value;
                    Mesh mesh = deserializeMesh(resourcesID, ref meshResources, ref resources);
                    propertyInfo.SetValue(component, mesh, null);
                }
                else if (type == typeof(Material))
                {
                    int resourcesID = propertyDefinition.resourceID.Value;
                    Material mat = deserializeMaterial(resourcesID, ref materialResources, ref textureResources, ref resources, modPath);
                    propertyInfo.SetValue(component, mat, null);
                }
                else if (type == typeof(AudioClip))
                {
                    int resourcesID = propertyDefinition.resourceID.Value;
                    AudioClip clip = deserializeAudioClip(resourcesID, ref audioResources, ref resources);
                    propertyInfo.SetValue(component, clip, null);
                }
                else if (type.IsArray)
                {
                    // The getter's current array is passed in and kept if the definition has
                    // nothing to replace it.
                    object listToFill = deserializeArray(propertyDefinition.list, type, (Array)propertyInfo.GetValue(component, null), ref meshResources, ref resources, ref materialResources, ref textureResources, ref audioResources, modPath);
                    if (listToFill != null)
                    {
                        propertyInfo.SetValue(component, listToFill, null);
                    }
                }
                else
                {
                    // Unlike the field path, a property of type Texture2D or RenderTexture has no
                    // special constructor here and goes through Activator.CreateInstance.
                    WbExportSeparateObjectDefinition separateObject = propertyDefinition.separateObject;
                    if (separateObject != null && !separateObject.Equals(null))
                    {
                        // The set, get and set-again sequence has the same purpose as in
                        // deserializeField: a struct property returns a copy, so the filled copy
                        // must be written back at the end.
                        propertyInfo.SetValue(component, Activator.CreateInstance(type), null);
                        var currentValue = propertyInfo.GetValue(component, null);
                        foreach (WbExportFieldDefinition field in separateObject.fields)
                        {
                            deserializeField(field, currentValue, type, ref meshResources, ref resources, ref materialResources, ref textureResources, ref audioResources, modPath);
                        }
                        foreach (WbExportPropertyDefinition property in separateObject.properties)
                        {
                            deserializeProperty(property, currentValue, type, ref meshResources, ref resources, ref materialResources, ref textureResources, ref audioResources, modPath);
                        }
                        propertyInfo.SetValue(component, currentValue, null);
                    }
                    else
                    {
                        UnityEngine.Debug.Log("Type " + type + " of field " + propertyInfo.Name + " not supported yet.");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Deserializes a mesh
    /// </summary>
    /// <param name="resourcesID">The resource ID of the mesh</param>
    /// <param name="meshResources">Already imported meshes</param>
    /// <param name="resources">External resources</param>
    /// <returns>The deserialized mesh</returns>
    public static Mesh deserializeMesh(int resourcesID, ref Dictionary<int, Mesh> meshResources, ref WbExportRessourcesDefinition resources)
    {
        // Each resource ID is built once and then served from meshResources, so fields that share
        // a mesh share one Mesh instance.
        if (!meshResources.ContainsKey(resourcesID))
        {
            List<WbExportMeshDefinition> meshes = resources.meshes;
            foreach (WbExportMeshDefinition mesh in meshes)
            {
                // The first definition with a matching ID wins; later duplicates with the same ID
                // are never read.
                if (mesh.resourceID == resourcesID)
                {
                    Mesh newMesh = new Mesh();
                    newMesh.name = mesh.name;
                    
                    // A prebuilt mesh is stored under the ID as it is; the raw arrays below are
                    // used only when none is present.
                    if (mesh.meshData != null)
                    {
                        // A prebuilt mesh replaces the one just created and takes its name.
                        newMesh = mesh.meshData;
                        newMesh.name = mesh.name;
                    }
                    else
                    {
                        // Vertices are assigned before triangles because Unity checks triangle
                        // indices against the current vertex count; assigning triangles first
                        // would reject indices past the empty vertex list.
                        newMesh.vertices = (Vector3[])WbExportUtility.getValue(mesh.vertices, typeof(Vector3[]));
                        newMesh.normals = (Vector3[])WbExportUtility.getValue(mesh.normals, typeof(Vector3[]));
                        newMesh.triangles = (int[])WbExportUtility.getValue(mesh.triangles, typeof(int[]));
                        newMesh.tangents = (Vector4[])WbExportUtility.getValue(mesh.tangents, typeof(Vector4[]));
                        newMesh.uv = (Vector2[])WbExportUtility.getValue(mesh.uv, typeof(Vector2[]));
                        newMesh.uv1 = (Vector2[])WbExportUtility.getValue(mesh.uv1, typeof(Vector2[]));
                        newMesh.uv2 = (Vector2[])WbExportUtility.getValue(mesh.uv2, typeof(Vector2[]));
                        newMesh.colors = (Color[])WbExportUtility.getValue(mesh.colors, typeof(Color[]));
                    }
                    // The mesh is cached before it is returned, so the next call with this ID
                    // takes the dictionary branch.
                    meshResources.Add(resourcesID, newMesh);
                    return newMesh;
                }
            }
        }
        else
        {
            return meshResources[resourcesID];
        }
        // An ID that no definition matches returns null and is not cached, so each later request
        // scans the definitions again.
        return null;
    }

    /// <summary>
    /// Deserializes a material
    /// </summary>
    /// <param name="resourcesID">The resource ID of the material</param>
    /// <param name="materialResources">Already imported materials</param>
    /// <param name="textureResources">Already imported textures</param>
    /// <param name="resources">External resources</param>
    /// <returns>The deserialized material</returns>
    public static Material deserializeMaterial(int resourcesID, ref Dictionary<int, Material> materialResources, ref Dictionary<int, Texture2D> textureResources, ref WbExportRessourcesDefinition resources, string modPath)
    {
        // Materials are cached by resource ID just like meshes, and their textures go into
        // textureResources, which every material shares.
        if (!materialResources.ContainsKey(resourcesID))
        {
            List<WbExportMaterialDefinition> materials = resources.materials;
            foreach (WbExportMaterialDefinition mat in materials)
            {
                if (mat.resourceID == resourcesID)
                {
                    // The prefix is stripped from the stored definition itself, so the change
                    // stays for later readers; for example, "Legacy Shaders/Diffuse" becomes
                    // "Diffuse" before the lookup.
                    if (mat.shader.StartsWith("Legacy Shaders/"))
                    {
                        mat.shader = mat.shader.Replace("Legacy Shaders/", string.Empty);
                    }
                    // Shader.Find returns null for a name that is not available at runtime, which
                    // leads to the fallback below.
                    Shader shader = Shader.Find(mat.shader);
                    if (shader == null)
                    {
                        // One fixed fallback shader is tried, and the original name is logged so
                        // the missing shader can be traced.
                        shader = Shader.Find("Lux/Bumped Specular");
                        UnityEngine.Debug.Log("ModImport: Shader '" + mat.shader + "' not found. Using 'Lux/Bumped Specular' instead");
                    }

                    if (shader == null)
                    {
                        UnityEngine.Debug.Log("ModImport: Shader still not found. Should not happen!");
                        continue;
                    }

                    // Texture offset and scale are set before the property loop, so a saved
                    // texture property of the same slot may later change them.
                    Material newMaterial = new Material(shader);
                    newMaterial.name = mat.name;
                    newMaterial.mainTextureOffset = (Vector2)WbExportUtility.getValue(mat.mainTextureOffset, typeof(Vector2));
                    newMaterial.mainTextureScale = (Vector2)WbExportUtility.getValue(mat.mainTextureScale, typeof(Vector2));
                    int propertyCount = mat.properties.Count;
                    for (int i = 0; i < propertyCount; i++)
                    {
                        // The stored type string must match one of the ShaderPropertyType names
                        // declared below, such as "TexEnv" or "Range"; Enum.Parse throws for any
                        // other string.
                        ShaderUtil.ShaderPropertyType type = (ShaderUtil.ShaderPropertyType)Enum.Parse(typeof(ShaderUtil.ShaderPropertyType), mat.properties[i].type);
                        string propertyName = mat.properties[i].name;
                        // Properties the chosen shader lacks are skipped, which matters when the
                        // fallback shader has a different property set than the saved one.
                        if (!newMaterial.HasProperty(propertyName)) continue;
                        if (type == ShaderUtil.ShaderPropertyType.TexEnv)
                        {
                            // A texture slot with no resource ID is left at the shader's default.
                            if (mat.properties[i].resourceID != null)
                            {
                                int resourceID = mat.properties[i].resourceID.Value;
                                // A texture already loaded for another material is reused instead
                                // of being read from the archive again.
                                if (textureResources.ContainsKey(resourceID))
                                {
                                    newMaterial.SetTexture(mat.properties[i].name, textureResources[resourceID]);
                                }
                                else
                                {
                                    List<WbExportTextureDefinition> textures = resources.textures;
                                    foreach (WbExportTextureDefinition texture in textures)
                                    {
                                        if (texture.resourceID == resourceID)
                                        {
                                            Texture2D tex2D = null;
                                            string path = texture.path;
                                            // Only paths ending in "dds" or "bytes" produce a
                                            // texture; any other ending leaves tex2D null, so the
                                            // slot stays unset and nothing is cached.
                                            if (path.EndsWith("dds"))
                                            {
                                                // The file is split into a header of this size
                                                // followed by raw pixel data, and only the data
                                                // after the header is loaded.
                                                var DDS_HEADER_SIZE = 128;
                                                MemoryStream stream = WbModVehicleImporter.getMemoryStreamFromZip(modPath, path);
                                                byte[] fileBytes = WbModVehicleImporter.ReadToEnd(stream);
                                                // Height and width are read as two-byte
                                                // little-endian values; for example, bytes 12 = 0
                                                // and 13 = 4 give 4 * 256 + 0 = 1024. Only two bytes
                                                // are read per dimension, so the largest size this
                                                // yields is 65535.
                                                int height = fileBytes[13] * 256 + fileBytes[12];
                                                int width = fileBytes[17] * 256 + fileBytes[16];

                                                // The raw data is everything after the header; a
                                                // 1000-byte file yields 1000 - 128 = 872 bytes.
                                                var ddsRaw = new byte[fileBytes.Length - DDS_HEADER_SIZE];
                                                Buffer.BlockCopy(fileBytes, DDS_HEADER_SIZE, ddsRaw, 0, fileBytes.Length - DDS_HEADER_SIZE);

                                                // The raw data is loaded as DXT5 without mipmaps, so
                                                // the bytes after the header must match that format
                                                // and the size read above.
                                                tex2D = new Texture2D(width, height, TextureFormat.DXT5, false);
                                                tex2D.LoadRawTextureData(ddsRaw);

                                                stream.Close();
                                                System.GC.Collect();
                                            }
                                            else if (path.EndsWith("bytes"))
                                            {
                                                // LoadImage decodes the file's image data and
                                                // resizes the texture to it, so the width, height
                                                // and format given here are only the starting
                                                // values.
                                                tex2D = new Texture2D(texture.width, texture.height, TextureFormat.DXT5, true);
                                                MemoryStream stream = WbModVehicleImporter.getMemoryStreamFromZip(modPath, path); ;
                                                // ReadToEnd consumes the stream before it is closed
                                                // on the next line.
                                                tex2D.LoadImage(WbModVehicleImporter.ReadToEnd(stream));
                                                stream.Close();
                                                System.GC.Collect();
                                            }
                                            // Sampling settings are copied from the definition and
                                            // Apply uploads the texture before it is bound to the
                                            // material and cached under its ID.
                                            if (tex2D != null)
                                            {
                                                tex2D.anisoLevel = texture.anisoLevel;
                                                tex2D.filterMode = texture.filterMode;
                                                tex2D.wrapMode = texture.wrapMode;
                                                tex2D.name = texture.name;
                                                tex2D.mipMapBias = texture.mipMapBias;
                                                tex2D.Apply();
                                                newMaterial.SetTexture(propertyName, tex2D);
                                                textureResources.Add(resourceID, tex2D);
                                            }
                                            // The search stops at the first matching texture
                                            // definition, whether or not a texture was produced.
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else if (type == ShaderUtil.ShaderPropertyType.Color)
                        {
                            // Color, Float, Range and Vector values are converted from their
                            // stored strings; Range is stored and set as a plain float just like
                            // Float.
                            newMaterial.SetColor(propertyName, (Color)WbExportUtility.getValue(mat.properties[i].value, typeof(Color)));
                        }
                        else if (type == ShaderUtil.ShaderPropertyType.Float)
                        {
                            newMaterial.SetFloat(propertyName, (float)WbExportUtility.getValue(mat.properties[i].value, typeof(float)));
                        }
                        else if (type == ShaderUtil.ShaderPropertyType.Range)
                        {
                            newMaterial.SetFloat(propertyName, (float)WbExportUtility.getValue(mat.properties[i].value, typeof(float)));
                        }
                        else if (type == ShaderUtil.ShaderPropertyType.Vector)
                        {
                            newMaterial.SetVector(propertyName, (Vector4)WbExportUtility.getValue(mat.properties[i].value, typeof(Vector4)));
                        }
                    }
                    // The render queue is set after all properties, so its saved value is the one
                    // the material keeps.
                    newMaterial.renderQueue = (int)WbExportUtility.getValue(mat.renderQueue, typeof(int));
                    // The key here equals resourcesID because of the match above, so the cache
                    // check at the top finds this material on the next call.
                    materialResources.Add(mat.resourceID, newMaterial);
                    return newMaterial;
                }
            }
        }
        else
        {
            return materialResources[resourcesID];
        }
        return null;
    }

    /// <summary>
    /// Deserializes a list/List/IList
    /// </summary>
    /// <param name="list">The lsit definition with the saved value</param>
    /// <param name="type">The type of the list</param>
    /// <param name="listToFill">The list that has come from the value creation</param>
    /// <param name="meshResources">Mesh resources</param>
    /// <param name="resources">External resources</param>
    /// <param name="materialResources">Material resources</param>
    /// <param name="textureResources">Texture resources</param>
    /// <param name="audioResources">Audio resources</param>
    /// <returns>The deserialized list</returns>
    public static object deserializeCollection(WbExportListDefinition list, Type type, object listToFill, ref Dictionary<int, Mesh> meshResources, ref WbExportRessourcesDefinition resources, ref Dictionary<int, Material> materialResources, ref Dictionary<int, Texture2D> textureResources, ref Dictionary<int, AudioClip> audioResources, string modPath)
    {
        // Only the first generic argument is read, which for List<T> and IList<T> is the element
        // type.
        Type innerType = type.GetGenericArguments()[0];
        // Lists of scene-object references are not rebuilt; the current value is returned
        // untouched.
        if (checkObjectConnection(innerType))
        {
            return listToFill;
        }
        if (list != null)
        {
            // This check compares the generic definition against IDictionary<,>; when it matches,
            // a message is logged and the passed-in value is returned as it came.
            if (typeof(IDictionary<,>).IsAssignableFrom(type.GetGenericTypeDefinition()))
            {
                UnityEngine.Debug.Log("Dictionary not supported yet!");
            }
            else
            {
                // A concrete List<T> is always built, even for an IList<T> member, because List<T>
                // can be created and has an Add method to call by reflection.
                Type listType = typeof(List<>).MakeGenericType(new[] { innerType });
                listToFill = Activator.CreateInstance(listType);
                List<string> values = list.values;
                List<WbExportSeparateObjectDefinition> components = list.seperateObjects;
                // values must not be null, since its Count is read without a check. Plain values
                // take priority: when any are present, the nested object definitions are ignored.
                if (values.Count > 0)
                {
                    // If values exist but the element type is not plainly serializable, the new
                    // list is returned empty. For example, values "1" and "2" with int elements
                    // give a List<int> holding 1 and 2.
                    if (innerType.IsPrimitive || WbExportUtility.checkSerializationOfType(innerType))
                    {
                        foreach (string val in values)
                        {
                            // Add is looked up on the List created above; an IList declares none
                            // of its own.
                            listType.GetMethod("Add").Invoke(listToFill, new[] { WbExportUtility.getValue(val, innerType) });
                        }
                    }
                }
                else
                {
                    // When both values and nested definitions are empty, the result is an empty
                    // new list rather than the value passed in.
                    if (components != null && components.Count > 0)
                    {
                        int i = 0;
                        foreach (WbExportSeparateObjectDefinition component in components)
                        {
                            // A null entry is logged and skipped, so the list ends up shorter than
                            // the definition; for example, three entries with the middle one null
                            // give a list of two.
                            if (component != null && !component.Equals(null))
                            {
                                // Each element is created with the element type's parameterless
                                // constructor and filled through the same field and property paths
                                // as a top-level object.
                                var value = Activator.CreateInstance(innerType);
                                foreach (WbExportFieldDefinition field in component.fields)
                                {
                                    deserializeField(field, value, innerType, ref meshResources, ref resources, ref materialResources, ref textureResources, ref audioResources, modPath);
                                }
                                foreach (WbExportPropertyDefinition property in component.properties)
                                {
                                    deserializeProperty(property, value, innerType, ref meshResources, ref resources, ref materialResources, ref textureResources, ref audioResources, modPath);
                                }
                                listType.GetMethod("Add").Invoke(listToFill, new[] { value });
                            }
                            else
                            {
                                UnityEngine.Debug.Log("Type " + innerType + " of list not supported yet.");
                            }
                            i++;
                        }
                    }
                }
            }
        }
        // The result is either the freshly built list or, when the definition is null, the value
        // passed in.
        return listToFill;
    }

    /// <summary>
    /// Deserializes an array
    /// </summary>
    /// <param name="list">The array definition with the saved value</param>
    /// <param name="type">The type of the list</param>
    /// <param name="listToFill">The array that has come from the value creation</param>
    /// <param name="meshResources">Mesh resources</param>
    /// <param name="resources">External resources</param>
    /// <param name="materialResources">Material resources</param>
    /// <param name="textureResources">Texture resources</param>
    /// <param name="audioResources">Audio resources</param>
    /// <returns>The deserialized list</returns>
    public static object deserializeArray(WbExportListDefinition list, Type type, Array listToFill, ref Dictionary<int, Mesh> meshResources, ref WbExportRessourcesDefinition resources, ref Dictionary<int, Material> materialResources, ref Dictionary<int, Texture2D> textureResources, ref Dictionary<int, AudioClip> audioResources, string modPath)
    {
        // The element type drives conversion here, just as the generic argument does for lists.
        Type innerType = type.GetElementType();
        // Arrays of scene-object references are returned untouched, the same as lists of them.
        if (checkObjectConnection(innerType))
        {
            return listToFill;
        }
        if (list != null)
        {
            List<string> values = list.values;
            List<WbExportSeparateObjectDefinition> components = list.seperateObjects;
            // As with lists, values must not be null, and plain values take priority over nested
            // object definitions.
            if (values.Count > 0)
            {
                if (innerType.IsPrimitive || WbExportUtility.checkSerializationOfType(innerType))
                {
                    // Unlike lists, a new array is allocated only when there is data to put in it;
                    // otherwise the existing array, possibly null, is returned and the caller
                    // keeps the member as it was.
                    listToFill = Array.CreateInstance(innerType, values.Count);
                    int i = 0;
                    foreach (string val in values)
                    {
                        listToFill.SetValue(WbExportUtility.getValue(val, innerType), i);
                        i++;
                    }
                }
            }
            else
            {
                if (components != null && components.Count > 0)
                {
                    // The array is sized to the full count of nested definitions, null entries
                    // included, so element positions match the saved order.
                    listToFill = Array.CreateInstance(innerType, components.Count);
                    int i = 0;
                    foreach (WbExportSeparateObjectDefinition component in components)
                    {
                        if (component != null && !component.Equals(null))
                        {
                            // Each element is built with its type's parameterless constructor and
                            // filled by the shared member deserializers before being stored at its
                            // index.
                            var value = Activator.CreateInstance(innerType);
                            foreach (WbExportFieldDefinition field in component.fields)
                            {
                                deserializeField(field, value, innerType, ref meshResources, ref resources, ref materialResources, ref textureResources, ref audioResources, modPath);
                            }
                            foreach (WbExportPropertyDefinition property in component.properties)
                            {
                                deserializeProperty(property, value, innerType, ref meshResources, ref resources, ref materialResources, ref textureResources, ref audioResources, modPath);
                            }
                            listToFill.SetValue(value, i);
                        }
                        else
                        {
                            UnityEngine.Debug.Log("Type " + innerType + " of array not supported yet.");
                        }
                        // The index advances even for a null entry, so that slot keeps its default
                        // value; with three entries and the middle one null, slots 0 and 2 are
                        // filled and slot 1 stays default.
                        i++;
                    }
                }
            }
        }
        return listToFill;
    }
    
    /// <summary>
    /// Deserializes an audio clip
    /// </summary>
    /// <param name="resourcesID">The resource ID of the audio clip</param>
    /// <param name="audioResources">Already imported audio clips</param>
    /// <param name="resources">External resources</param>
    /// <returns>The deserialized audio clip</returns>
    public static AudioClip deserializeAudioClip(int resourcesID, ref Dictionary<int, AudioClip> audioResources, ref WbExportRessourcesDefinition resources)
    {
        // Audio clips are cached by resource ID in the same way as meshes and materials.
        if (!audioResources.ContainsKey(resourcesID))
        {
            List<WbExportAudioClipDefinition> audioClips = resources.audio;
            foreach (WbExportAudioClipDefinition clip in audioClips)
            {
                if (clip.resourceID == resourcesID)
                {
                    // Only "wav" or an empty format string yields a clip; a matching definition in
                    // any other format is passed over and nothing is cached for it.
                    if (clip.format == "wav" || clip.format == string.Empty)
                    {
                        // A one-sample, one-channel placeholder is created first, so the ID maps
                        // to a clip even when no prebuilt clip is stored.
                        AudioClip newClip = AudioClip.Create(clip.name, 1, 1, 1, false, false);
                        newClip.name = clip.name;
                        if (clip.audioClip != null)
                        {
                            // When the definition carries a prebuilt clip, that object replaces
                            // the placeholder under its own name, since the name set above applied
                            // only to the placeholder.
                            newClip = clip.audioClip;
                        }
                        audioResources.Add(resourcesID, newClip);
                        return newClip;
                    }
                }
            }
        }
        else
        {
            return audioResources[resourcesID];
        }
        // Reached when no definition matches or none is in a supported format; the result is null
        // and nothing is cached.
        return null;
    }
    
    /// <summary>
    /// Checks if a Transform, GameObject or subclass of MonoBehaviour is the type. (If this type of Transform, GameObject or subclass of MonoBehaviour is a field in an other type it should not be deserialized)
    /// </summary>
    public static bool checkObjectConnection(Type type)
    {
        // Types that hold links to other scene objects (any MonoBehaviour subclass, transforms,
        // GameObjects, colliders, rigidbodies, renderers, joints and particle systems) return
        // true. Every deserializer above then skips a member or collection of such a type
        // entirely.
        if (type.IsSubclassOf(typeof(MonoBehaviour)) || type == typeof(WheelCollider) || type == typeof(Collider) || type == typeof(BoxCollider) || type == typeof(CapsuleCollider) || type == typeof(SphereCollider) || type == typeof(MeshCollider) || type == typeof(Transform) || type == typeof(GameObject) || type == typeof(Rigidbody) || type == typeof(Renderer) || type.IsSubclassOf(typeof(Renderer)) || type == typeof(ConfigurableJoint) || type == typeof(HingeJoint) || type == typeof(FixedJoint) || type == typeof(ParticleSystem))
        {
            return true;
        }
        return false;
    }
    
    // ----------------
    // Shader utilities
    // ----------------
    public sealed class ShaderUtil
    {
        /// <summary>
        /// The member names are what matter here, since stored property types are parsed by name;
        /// Range and Float are both applied as floats.
        /// </summary>
        public enum ShaderPropertyType
        {
            Color = 0,
            Vector,
            Float,
            Range,
            TexEnv
        }
        /// <summary>
        /// Both TexDimRECT and TexDimAny are given the value 5.
        /// </summary>
        public enum ShaderPropertyTexDim
        {
            TexDimUnknown = -1,
            TexDimNone = 0,
            TexDimDeprecated1D = 1,
            TexDim2D = 2,
            TexDim3D = 3,
            TexDimCUBE = 4,
            TexDimRECT = 5,
            TexDimAny = 5,
        }

        /// <summary>
        /// These methods are declared as internal calls with no managed body, so their behaviour
        /// depends on a matching implementation in the runtime.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public static extern Shader CreateShaderAsset(string source);
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public static extern int GetPropertyCount(Shader s);
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public static extern string GetPropertyDescription(Shader s, int propertyIdx);
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public static extern string GetPropertyName(Shader s, int propertyIdx);
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public static extern ShaderPropertyType GetPropertyType(Shader s, int propertyIdx);
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public static extern float GetRangeLimits(Shader s, int propertyIdx, int defminmax);
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public static extern ShaderPropertyTexDim GetTexDim(Shader s, int propertyIdx);
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public static extern bool IsShaderPropertyHidden(Shader s, int propertyIdx);
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public static extern void UpdateShaderAsset(Shader shader, string source);
    }
}
