using UnityEngine;

/// <summary>
/// Circles its target about the world up axis and looks at it. A distance of 0 keeps the offset
/// the camera was placed at.
/// </summary>
public class CameraAround : MonoBehaviour
{
    public float speed = 10f;
    public float distance = 0f;

    private GameObject _target;

    public void SetTarget(GameObject target)
    {
        _target = target;
    }

    void LateUpdate()
    {
        if (_target == null)
            return;
        Vector3 center = _target.transform.position;
        if (distance > 0f)
            transform.position = center + (transform.position - center).normalized * distance;
        transform.RotateAround(center, Vector3.up, speed * Time.deltaTime);
        transform.LookAt(center);
    }
}
