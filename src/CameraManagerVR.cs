/*
 * Abstract base for the VR camera singleton. It holds the 3D mode flag and leaves it unchanged
 * when Is3DWorking is false. Otherwise it saves the flag to PlayerPrefs as 1 or 0 and notifies
 * Is3DModeHandler. Start turns the mode off.
 */
using UnityEngine;

public abstract class CameraManagerVR : Singleton<CameraManagerVR>
{
	public bool Is3DActivable { get; protected set; }

    public System.Action<bool> Is3DModeHandler = (a) => {};
	protected bool _is3DMode;

    public virtual bool Is3DWorking()
	{
		return SystemInfo.supportsGyroscope;
	}

	public virtual bool Is3DMode
	{
		get
		{
			return _is3DMode;
		}
		set
		{
			if(!Is3DWorking())
			{
				Debug.Log("No gyroscope");
				return;
			}
				
			_is3DMode = value;

			PlayerPrefs.SetInt("Is3DMode",  Singleton<CameraManagerVR>.Instance.Is3DMode ? 1 : 0);

            Is3DModeHandler.Invoke(_is3DMode);
		}
	}

	public virtual void Recenter()
	{
	}

	void Start() 
	{
        Is3DMode = false;
	}
}
