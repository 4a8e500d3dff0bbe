using UnityEngine;

// Selection marker: stays on its target.
public class selectionUnitScript : MonoBehaviour
{
    public GameObject target;

    void LateUpdate()
    {
        if (target != null)
            transform.position = target.transform.position;
    }
}
