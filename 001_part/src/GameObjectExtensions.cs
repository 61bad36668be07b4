/*
 * Helpers that walk a GameObject's transform hierarchy to collect renderers and particle systems,
 * assign layers, disable behaviours and test for components. The recursive methods handle the
 * object itself first, then visit children in child-index order and call themselves on each child,
 * so the whole subtree is covered depth-first.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GameObjectExtensions
{
    /// <summary>
    /// The renderers of the object and its children, each once: GetComponentsInChildren includes
    /// the object itself.
    /// </summary>
    public static List<Renderer> GetRenderers(this GameObject target)
    {
        List<Renderer> renderer = new List<Renderer>();
        // The object's own renderers come first: GetComponentsInChildren includes them.
        var cRend = target.GetComponentsInChildren<Renderer>();
        if (cRend != null && cRend.Length > 0)
            renderer.AddRange(cRend);
        return renderer;
    }

    /// <summary>
    /// Collects the object's own particle systems, then each child's result in turn, so the list is
    /// ordered depth-first from the root; because it walks children through the transform, inactive
    /// children are visited too.
    /// </summary>
    public static List<ParticleSystem> GetParticleSystems(this GameObject target)
    {
        List<ParticleSystem> particleSystems = new List<ParticleSystem>();
        particleSystems.AddRange(target.transform.GetComponents<ParticleSystem>());
        for (int i = 0; i < target.transform.childCount; i++)
        {
            var child = target.transform.GetChild(i).gameObject;
            particleSystems.AddRange(child.GetParticleSystems());
        }
        return particleSystems;
    }

    public static void SetLayerRecursive(this GameObject parent, int layer)
    {
        parent.layer = layer;
        var transform = parent.transform;
        // The child count is read once before the loop; changing layers does not alter the
        // hierarchy, so the count stays valid.
        for (int i = 0, count = transform.childCount; i < count; i++)
        {
            Transform child = transform.GetChild(i);
            child.gameObject.SetLayerRecursive(layer);
        }
    }

    public static void SetLayer(this GameObject parent, int layer)
    {
        parent.layer = layer;
    }

    public static void SetLayerRecursive(this GameObject parent, string layerName)
    {
        parent.SetLayerRecursive(LayerMask.NameToLayer(layerName));
    }

    public static void DisableBehaviours<T>(this GameObject target) where T : Behaviour
    {
        // The object's own component is also returned by the GetComponentsInChildren call below;
        // it is turned off here first, and the loop then skips it as already disabled.
        var behaviour = target.GetComponent<T>();
        if (behaviour != null && behaviour.enabled)
            behaviour.enabled = false;
        var additionalBehaviours = target.GetComponentsInChildren<T>();
        if (additionalBehaviours != null && additionalBehaviours.Length > 0)
        {
            for (int i = 0; i < additionalBehaviours.Length; i++)
            {
                if (additionalBehaviours[i].enabled)
                    additionalBehaviours[i].enabled = false;
            }
        }
    }

    public static bool HasComponentOfType<T>(this GameObject target) where T : Component
    {
        bool found = target.GetComponent<T>() != null;
        if (!found)
        {
            // The loop ends at the first child subtree that reports a match.
            for (int i = 0; i < target.transform.childCount && !found; i++)
            {
                found = target.transform.GetChild(i).gameObject.HasComponentOfType<T>();
            }
        }

        return found;
    }

    public static bool GetActive(this GameObject target)
    {
        // False when the object or any ancestor is inactive, even if the object's own active flag
        // is set.
        return target.activeInHierarchy;
    }
}
