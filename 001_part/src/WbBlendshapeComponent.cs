/*
 * Animates all blend shapes of one skinned mesh together between the start and the end of a weight
 * curve. init must run first: it caches the mesh's blend shape count, and Update does nothing
 * until then. toggleBlendshape or setBlendshape picks a direction and raises a flag. Each frame
 * Update then moves a 0–1 step by deltaTime times animationSpeed, samples animationCurve at that
 * step and writes the result as the weight of every blend shape. Reaching step 0 clears the flag
 * and can hide the positive or negative renderer and collider. Reaching step 1 only clears the
 * flag.
 */
using UnityEngine;

public class WbBlendshapeComponent : MonoBehaviour
{
    public SkinnedMeshRenderer skinnedMeshRenderer;
    public AnimationCurve animationCurve;
    public float animationSpeed = 1f;
    public MeshRenderer xPositive;
    public MeshRenderer xNegative;
    public GameObject ColliderPos;
    public GameObject ColliderNeg;
    public bool hidePos = false;
    public bool hideNeg = false;
    /// <summary>
    /// Filled by init from sharedMesh; Update sets weights for indices 0 up to this count minus
    /// one.
    /// </summary>
    int blendshapeCount;
    /// <summary>
    /// True means the next run goes toward step 0. It starts true, so the first toggle runs toward
    /// step 1.
    /// </summary>
    bool changeToStart = true;
    bool changeBlendshape;
    float currentAnimationStep = 0;
    float currentAnimationValue = 0;
    bool initialized = false;

    void Update()
    {
        if (!initialized)
        {
            return;
        }

        if (changeBlendshape)
        {
            // The sign comes from changeToStart. With animationSpeed 2, a full run from 0 to 1
            // takes 0.5 seconds no matter the frame rate.
            currentAnimationStep += Time.deltaTime * (changeToStart ? -animationSpeed : animationSpeed);
            currentAnimationStep = Mathf.Clamp01(currentAnimationStep);

            currentAnimationValue = animationCurve.Evaluate(currentAnimationStep);

            for (int i = 0; i < blendshapeCount; i++)
            {
                skinnedMeshRenderer.SetBlendShapeWeight(i, currentAnimationValue);
            }

            // Exact comparison is reliable here because Clamp01 returns exactly 0 or 1 once the
            // step passes a limit.
            if (currentAnimationStep == 0)
            {
                changeToStart = true;
                changeBlendshape = false;
                // Hiding happens only when the step reaches 0, and nothing here enables these
                // objects again.
                if (hideNeg)
                {
                    xNegative.enabled = false;
                    ColliderNeg.SetActive(false);
                }
                if (hidePos)
                { 
                    xPositive.enabled = false;
                    ColliderPos.SetActive(false);
                }
            }
            else if(currentAnimationStep == 1)
            {
                changeToStart = false;
                changeBlendshape = false;

            }
        }
    }

    /// <summary>
    /// A second call does nothing. A missing renderer logs an error and leaves the component inert,
    /// because initialized stays false.
    /// </summary>
    public void init()
    {
        if (initialized)
        {
            return;
        }

        if(skinnedMeshRenderer == null)
        {
            Debug.LogError("Couldn't initialized Blendshape Component! SkinnendMeshRenderer not found!");
            return;
        }

        blendshapeCount = skinnedMeshRenderer.sharedMesh.blendShapeCount;

        initialized = true;
    }

    /// <summary>
    /// Flipping mid-run reverses from the current step instead of restarting, since
    /// currentAnimationStep is kept.
    /// </summary>
    public void toggleBlendshape()
    {
        changeToStart = !changeToStart;
        changeBlendshape = true;
    }
    /// <summary>
    /// toEnd true drives the step toward 1; false drives it toward 0, which may trigger the hiding
    /// logic.
    /// </summary>
    public void setBlendshape(bool toEnd)
    {
        changeToStart = !toEnd;
        changeBlendshape = true;
    }
}
