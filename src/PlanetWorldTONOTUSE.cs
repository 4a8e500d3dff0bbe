/*
 * Moves this object along a horizontal circle around a target while spinning it about the world up
 * axis. Start fixes the radius and inserts a new "rotAxes" parent that faces the target, and
 * Update advances the angle each frame.
 */
using UnityEngine;

public class PlanetWorldTONOTUSE : MonoBehaviour
{

    public Transform target;
    public float speedRotateSurElleMeme;
    public float speedRotateAroundTarget;
    GameObject axesRotation;
    float distancePlanetTarget;
    float theta = 0;


    // Use this for initialization
    void Start()
    {
        // The radius is the full 3D distance at start and stays fixed afterwards.
        distancePlanetTarget = Mathf.Abs((target.position - transform.position).magnitude);

        Vector3 toTarget = (target.position - transform.position).normalized;

        axesRotation = new GameObject("rotAxes");
        axesRotation.transform.parent = transform.parent;
        axesRotation.transform.position = transform.position;
        axesRotation.transform.rotation = transform.rotation;
        // The new parent sits exactly on this object, so reparenting keeps its position; turning
        // the parent afterwards turns this object to face the target.
        transform.parent = axesRotation.transform;
        axesRotation.transform.rotation = Quaternion.LookRotation(toTarget);
    }

    // Update is called once per frame
    void Update()
    {
        // The angle is in radians; for example, a speed of 0.5 over 2 s gives a theta of 1.
        theta += speedRotateAroundTarget * Time.deltaTime;

        // The circle lies in the XZ plane with y forced to 0; at a theta of 0 the point is
        // (target.x + radius, target.z).
        Vector3 newPoint = new Vector3(target.position.x + Mathf.Cos(theta) * distancePlanetTarget, 0, target.position.z + Mathf.Sin(theta) * distancePlanetTarget);
        transform.position = newPoint;

        transform.RotateAround(transform.position, Vector3.up, speedRotateSurElleMeme * Time.deltaTime);


    }
}
