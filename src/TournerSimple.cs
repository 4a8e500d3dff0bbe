/*
 * Orbits this object around a target. Start faces the target and jumps to a random angle around
 * it; then each frame it circles the target and spins on its own up axis.
 */
using UnityEngine;

public class TournerSimple : MonoBehaviour
{
    public GameObject target;
    public float speedRotation;
    public float speedRotateAroundSun;

    // Use this for initialization
    void Start()
    {
        transform.LookAt(target.transform.position);
        transform.RotateAround(target.transform.position, transform.up, Random.Range(0, 360));
    }

    // Update is called once per frame
    void Update()
    {
        // Both speeds are degrees per frame and are not scaled by deltaTime, so the rates follow
        // the frame rate.
        transform.RotateAround(target.transform.position, transform.up, speedRotateAroundSun);
        transform.Rotate(Vector3.up, speedRotation);
    }
}
