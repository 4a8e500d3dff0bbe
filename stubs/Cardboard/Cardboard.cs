// Stand-in for the Cardboard VR SDK (a device, not available here): the VR switch, recentering and
// a head pose that the start sets (its gaze command) instead of a real headset.
using UnityEngine;

public class Cardboard : MonoBehaviour
{
    private static Cardboard _sdk;

    // Made on first use; a fresh scene gets a fresh one.
    public static Cardboard SDK
    {
        get
        {
            if (_sdk == null)
                _sdk = new GameObject("Cardboard").AddComponent<Cardboard>();
            return _sdk;
        }
    }

    public bool VRModeEnabled;
    public Quaternion HeadRotation = Quaternion.identity;

    public void Recenter()
    {
        HeadRotation = Quaternion.identity;
    }
}

// While trackRotation is on, this transform takes the head pose.
public class CardboardHead : MonoBehaviour
{
    public bool trackRotation;
    public bool trackPosition;

    void LateUpdate()
    {
        if (trackRotation)
            transform.localRotation = Cardboard.SDK.HeadRotation;
    }
}
