using UnityEngine;

/// <summary>
/// Moves a kinematic asteroid in a straight line.
/// </summary>
public class AsteroidsMoveStreight : MonoBehaviour
{
    public Vector3 mVelocity;

    void FixedUpdate()
    {
        transform.position += mVelocity * Time.deltaTime;
    }
}
