using UnityEngine;
using System.Linq;
using System.Collections.Generic;
 
public static class WbLayerMaskExtension
{
    /// <summary>
    /// Takes a list of unity layer names and returns a LayerMask.
    /// </summary>
    
    public static LayerMask NamesToMask (params string[] layerNames)
    {
        LayerMask ret = 0;
        foreach (var name in layerNames) {
            // Masking with 0x1F keeps the shift in 0..31; an unknown name gives -1 and so sets bit
            // 31.
            ret |= (1 << (LayerMask.NameToLayer(name) & 0x1F));
        }
        return ret;
    }
        
    /// <summary>
    /// Append unity layer names to an existing LayerMask.
    /// </summary>
    
    public static LayerMask AddToMask (this LayerMask original, params string[] layerNames)
    {
        return original | NamesToMask(layerNames);
    }
         
    /// <summary>
    /// Remove layer names from an existing LayerMask.
    /// </summary>
    
    public static LayerMask RemoveFromMask (this LayerMask original, params string[] layerNames)
    {
        // Equivalent to original & ~names: set bits of the named layers are cleared and all others
        // are kept.
        LayerMask invertedOriginal = ~original;
        return ~(invertedOriginal | NamesToMask(layerNames));
    }
         
    /// <summary>
    /// Inverts a LayerMask.
    /// </summary>
    
    public static LayerMask Inverse (this LayerMask original)
    {
        return ~original;
    }

    /// <summary>
    /// Convert the LayerMask to a comma-delimited string of all contained unity layers.
    /// </summary>
    
    public static string MaskToString(this LayerMask original)
    {
        return (MaskToString(original, ", "));
    }

    private static string MaskToString(this LayerMask original, string delimiter)
    {
        return string.Join(delimiter, original.MaskToNames().ToArray());
    }
         
    /// <summary>
    /// Convert the LayerMask to a list of strings containing all contained unity layers.
    /// </summary>
    
    public static List<string> MaskToNames(this LayerMask original)
    {
        var output = new List<string>();
             
        // Unnamed layers are left out even when their bit is set.
        for (int i = 0; i < 32; ++i) {
            int shifted = 1 << i;
            if ((original & shifted) == shifted) {
                string layerName = LayerMask.LayerToName(i);
                if (! string.IsNullOrEmpty(layerName)) {
                    output.Add(layerName);
                }
            }
        }
        return output;
    }
             
    /// <summary>
    /// Check if the layer of the specified GameObject is in the LayerMask.
    /// </summary>
    
    public static bool ContainsObject(this LayerMask lMask, GameObject checkObject)
    {
        // A layer is in the mask when its bit (1 << layer) is set.
        if(((1 << checkObject.layer) & lMask) != 0) {
            return true;
        }
             
        return false;
    }
             
    /// <summary>
    /// Check if the specified layer of the specified Collider is in the LayerMask.
    /// </summary>
    
    public static bool ContainsCollider(this LayerMask lMask, Collider col)
    {
        if(((1 << col.gameObject.layer) & lMask) != 0) {
            return true;
        }

        return false;
    }
}
