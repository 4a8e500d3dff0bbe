/*
 * Cardboard version of the VR camera. Switching 3D mode toggles the SDK's VR mode, swaps the 2D UI
 * camera for the 3D UI cameras, and turns head rotation and position tracking on or off. Awake
 * marks 3D as available, and Recenter goes through the Cardboard SDK.
 */
using UnityEngine;

public class CameraManagerVRCardboard : CameraManagerVR 
{
	[SerializeField]
	private UICamera _uiCamera2D;

	[SerializeField]
	private UICamera[] _uiCamera3D;

	[SerializeField]
	private CardboardHead _cardboardHead;
    

    public override bool Is3DMode
	{
		get
		{
			return base.Is3DMode;
		}
		set
		{
			base.Is3DMode = value;

            // This reads the mode after the base setter has run, and the base setter leaves the
            // mode unchanged when there is no gyroscope.
            if(Is3DMode)
			{
                Cardboard.SDK.VRModeEnabled = true;
                Recenter();
			    _uiCamera2D.enabled = false;

				foreach(UICamera cam in _uiCamera3D)
				{
					cam.enabled = true;
				}

				_cardboardHead.trackRotation = true;
				_cardboardHead.trackPosition = true;
			}
			else
			{
				Cardboard.SDK.VRModeEnabled = false;
                _uiCamera2D.enabled = true;
                
				foreach(UICamera cam in _uiCamera3D)
				{
					cam.enabled = false;
				}

				_cardboardHead.trackRotation = false;
				_cardboardHead.trackPosition = false;
			}
		}
	}

    public override void Awake()
    {
        base.Awake();
        Is3DActivable = true;
    }

    public override void Recenter()
    {
        Cardboard.SDK.Recenter();
    }
}
