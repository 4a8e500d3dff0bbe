using UnityEngine;

/// <summary>
/// Flies its object forward at maxVelocity. Steering: a held finger turns toward the touched side
/// of the screen; with doRotation off (gyroscope) it turns toward where the device points.
/// </summary>
public class SpaceController : MonoBehaviour
{
    public float maxVelocity = 10;
    public float maxVelocityBoost = 10;
    public bool doRotation = true;
    public static bool inversVerticalAxe;
    // Degrees per second at the screen's edge.
    public float turnSpeed = 60;

    int _fingerId = -1;

    void FixedUpdate()
    {
        // A dead ship neither flies nor steers (a forfeit kills it without hiding it).
        if (!GetComponentInChildren<Destructible>().IsAlive)
        {
            return;
        }
        transform.position += transform.forward * maxVelocity * Time.deltaTime;

        if (!doRotation)
        {
            _fingerId = -1;
            if (Camera.main != null)
            {
                // Where the device points: the head pose read from the gyroscope, in the camera rig's frame.
                Transform rig = Camera.main.transform.parent;
                Quaternion look = rig != null ? rig.rotation * Cardboard.SDK.HeadRotation : Cardboard.SDK.HeadRotation;
                transform.rotation = Quaternion.RotateTowards(transform.rotation, look, turnSpeed * Time.deltaTime);
            }
            return;
        }

        if (_fingerId < 0 && Input.touchCount > 0)
        {
            _fingerId = Input.touches[0].fingerId;
        }
        if (_fingerId < 0)
        {
            return;
        }
        if (!isFingerDown(_fingerId))
        {
            _fingerId = -1;
            return;
        }

        Touch t = InputManager.GetTouchFromId(_fingerId);
        float x = Mathf.Clamp((t.position.x - Screen.width / 2f) / (Screen.width / 2f), -1, 1);
        float y = Mathf.Clamp((t.position.y - Screen.height / 2f) / (Screen.height / 2f), -1, 1);
        if (inversVerticalAxe)
        {
            y = -y;
        }
        transform.Rotate(Vector3.up, x * turnSpeed * Time.deltaTime);
        // Left-handed: a positive turn about local right lowers the nose, so the upper half (y > 0) uses -y to climb.
        transform.Rotate(Vector3.right, -y * turnSpeed * Time.deltaTime);
    }

    static bool isFingerDown(int id)
    {
        foreach (Touch t in Input.touches)
        {
            if (t.fingerId == id && t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
            {
                return true;
            }
        }
        return false;
    }
}
