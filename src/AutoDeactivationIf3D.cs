/*
 * Every frame, hides each listed object while the VR camera manager is in 3D mode and shows it
 * otherwise.
 */
using UnityEngine;

public class AutoDeactivationIf3D : MonoBehaviour
{

    [SerializeField]
    private GameObject[] _toDeactivate;

    void Update()
    {
        foreach (GameObject go in _toDeactivate)
        {
            go.SetActive(!Singleton<CameraManagerVR>.Instance.Is3DMode);
        }
    }
}
