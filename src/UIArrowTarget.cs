/*
 * Each LateUpdate turns an arrow toward the target's on-screen position. When isTargetingPlanet is
 * set, the target is the planet to reach. A non-planet arrow appears only while the UI is active.
 * The arrow is hidden whenever the target lies within _minAngleDisplay degrees of the camera's
 * forward direction. It flips when the target is behind the camera.
 */
using UnityEngine;

public class UIArrowTarget : MonoBehaviour
{
    [SerializeField]
    private GameObject _arrow;
    [SerializeField]
    private GameObject _target;
    [SerializeField]
    private float _minAngleDisplay;
    [SerializeField]
    private bool isTargetingPlanet;

    void LateUpdate()
    {

        if (isTargetingPlanet)
        {
            _target = Singleton<GameManager>.Instance.planeteToReach;
        }

        if (_target == null || (!isTargetingPlanet && !Singleton<UIManager>.Instance.IsUIActive))
        {
            _arrow.SetActive(false);
            return;
        }

        // This represents the angle between the _target pointer and the position of the _target(the pointer should be pointing at %percentage of the enemyRadar radius)
        Vector3 pointerTargetingPos = Camera.main.WorldToScreenPoint(_target.transform.position);
        Vector3 windowCenter;
        if (Singleton<CameraManagerVR>.Instance.Is3DMode)
        {
            // In 3D mode the reference centre is the middle of the screen's left half rather than
            // the whole screen.
            windowCenter = new Vector3(Screen.width / 4, Screen.height / 2, 0);
        }
        else
        {
            windowCenter = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        }

        // The screen y is flipped before atan2, converted to degrees and offset by 90. A negative
        // result is then wrapped into 0–360.
        float angle = Mathf.Atan2(pointerTargetingPos.x - windowCenter.x, (Screen.height - pointerTargetingPos.y) - windowCenter.y) * Mathf.Rad2Deg + 90;

        if (angle < 0)
            angle += 360;
        Vector3 cameraToTarget = _target.transform.position - Camera.main.transform.position;

        Vector3 cameraForward = Camera.main.transform.forward;

        // Vector3.Angle returns 0–180 degrees, so a value above 90 means the target is behind the
        // camera. In that case the rotation uses the negated angle with different fixed axes.
        float angleCameraCamToTarget = Vector3.Angle(cameraToTarget, cameraForward);


        if (angleCameraCamToTarget < _minAngleDisplay)
        {
            _arrow.SetActive(false);
        }
        else
        {
            _arrow.SetActive(true);

        }

        if (angleCameraCamToTarget > 90)
            _arrow.transform.localRotation = Quaternion.Euler(-angle, 90, 270);
        else
            _arrow.transform.localRotation = Quaternion.Euler(angle, 270, 90);
    }
}
