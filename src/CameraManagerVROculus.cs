/*
 * Oculus version: it always reports 3D as working and on, ignores mode changes, disables itself on
 * Awake and recenters through Unity's InputTracking.
 */
using UnityEngine;
using UnityEngine.VR;

public class CameraManagerVROculus : CameraManagerVR
{
	public override bool Is3DWorking()
	{
		return true;
	}

	public override bool Is3DMode
	{
		get
		{
			return true;
		}
		set
		{
		}
	}

    public override void Awake()
    {
        Is3DMode = false;
        enabled = false;
    }

    public override void Recenter()
    {
        InputTracking.Recenter();
    }
}
