/*
 * Sizes the legacy particle emitter to its parent's scale each time it is enabled.
 */
using UnityEngine;

public class particleSizeAdapter : MonoBehaviour
{
    #region Attributes

    public float coefSize = 1f;

    #endregion Attributes

    #region Unity methods

    void OnEnable()
    {
        // With coefSize 1 and a parent scale of (1,1,1), the size is about 1.73, the scale
        // vector's length. Min and max are equal, so all particles get one size.
        GetComponent<ParticleEmitter>().minSize = coefSize * transform.parent.lossyScale.magnitude;
        GetComponent<ParticleEmitter>().maxSize = coefSize * transform.parent.lossyScale.magnitude;
    }

    #endregion Unity methods
}
