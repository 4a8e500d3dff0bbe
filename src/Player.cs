/*
 * Drives the player ship by choosing ship or turret controls, touch or gyroscope steering, and an
 * inside or outside camera. Whenever one of these changes, it keeps the camera, controllers and
 * flame effects in step. Awake sets a static reference, and the ship's grandparent is the root
 * that is hidden on death and shown again in OnAlive, which also reapplies every mode. The
 * auto-shoot and vibration settings persist in PlayerPrefs. The 3D mode event from CameraManagerVR
 * selects the inside camera with gyroscope steering in 3D, and the outside camera without it
 * otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player : MonoBehaviour, DestructibleInterface
{
	public GameObject interneCameraPosition;
    public GameObject externCameraPosition;
    public GameObject externCameraPositionShoot;

    public SpaceController shipController;
    public SpaceController turretController;

    public WeaponsController weaponsController;

    /// <summary>
    /// Holds the most recent Player whose Awake has run.
    /// </summary>
    public static Player _this;

    public bool isInternCamera = false;
    public bool isTurretMode = false;

    public bool AutoShoot
    {
        // Stored as 1 or 0 under "AutoShoot"; a missing key reads as off.
        get { return PlayerPrefs.GetInt("AutoShoot", 0) == 1 ? true : false; }
        set { PlayerPrefs.SetInt("AutoShoot", value == true ? 1 : 0); }
    }

    private bool _isGyroController = false;
    public bool IsGyroController
    {
        get { return _isGyroController; }
        set
        {
            if (_isGyroController != value)
            {   
                _isGyroController = value;
                // Enabling gyroscope control also turns auto-shoot on; disabling it leaves
                // auto-shoot unchanged.
                if(_isGyroController)
                    AutoShoot = true;
            }
        }
    }

    public Transform ThisTransform
    {
        // The movable root is two levels above this object; the parent holds the steerable local
        // rotation saved in rotSave.
        get { return _this.transform.parent.parent; }
    }

    public GameObject flame;

    

    Quaternion rotSave;

    void Awake()
    {
        _this = this;

        // Rest rotation of the parent, restored on revival, on disable and by
        // backToCenterCoroutine.
        rotSave = transform.parent.localRotation;

        GetComponent<Destructible>().privateDestructibleInterfacesListenner.Add(this);

        if (tag != "Player")
        {
            Debug.Log("Warning ! Player is not tagged !");
        }

        // The ship root stays hidden until OnAlive shows it.
        transform.parent.parent.gameObject.SetActive(false);

        // Vibration defaults to on when no preference has been saved.
        isVibration = PlayerPrefs.GetInt("isVibration", 1) == 1 ? true : false;
    }

    void Start()
    {
        Singleton<CameraManagerVR>.Instance.Is3DModeHandler += Update3DMode;
        // In 2D the gyroscope choice made in Options before the first game is kept.
        if (Singleton<CameraManagerVR>.Instance.Is3DMode)
        {
            Update3DMode(true);
        }
        else
        {
            switchInternExternCamera(false);
        }
    }

    void Update3DMode(bool is3D)
    {
        if (is3D)
        {
            switchInternExternCamera(true);
            // switchGyroMode only acts on devices with a gyroscope, so elsewhere 3D mode changes
            // only the camera.
            switchGyroMode(true);
        }
        else
        {
            switchInternExternCamera(false);
            switchGyroMode(false);
        }
    }

    public void OnDeath(GameObject deadObject)
    {
        Assets.ResourcesPerso.Scripts.UI.UIGameOver.Instance.lose();
        // Hiding the root also stops this object's running coroutines.
        transform.parent.parent.gameObject.SetActive(false);
    }

    public void OnAlive(GameObject aliveObject)
    {
        Debug.Log("player alive");
        transform.parent.parent.gameObject.SetActive(true);
        // Steering, controls and camera are reapplied after the rotation reset, so a revived ship
        // restarts in its stored modes, facing its rest direction.
        transform.parent.localRotation = rotSave;

        updateGyroMode();
        updateMovementType();
        UpdateCamera();
    }

    public void switchCamera()
    {
        switchInternExternCamera(!isInternCamera);
    }

    public void switchInternExternCamera(bool isInternCamera)
    {
        this.isInternCamera = isInternCamera;

        if (GetComponent<Destructible>().IsAlive)
        {
            AudioManager._this.PlaySound(AudioManager._this.woosh, 1);
        }

        UpdateCamera();
       

        
    }

    IEnumerator PlayerRenderActivation()
    {
        yield return new WaitForSeconds(CameraManager.Instance.transitionLengh);
        // Hides the ship's own mesh once the camera transition has finished, so it stays visible
        // while the camera moves inside.
        GetComponent<MeshRenderer>().enabled = false;
    }

    public void UpdateCamera()
    {
        // Nothing changes while the player is dead; OnAlive calls this method again on revival.
        if (!GetComponent<Destructible>().IsAlive)
        {
            return;
        }
	    if (isInternCamera)
	    {
            // The last argument lets the camera rotate only when gyroscope steering is off.
            CameraManager.Instance.changeCameraState(CameraManager.CameraType.stackToTarget, interneCameraPosition, true, !IsGyroController);
            // Cancels any hide still pending from an earlier switch before starting a new one; the
            // string form matches because the coroutine is also started by name.
            StopCoroutine("PlayerRenderActivation");
            GetComponent<MeshRenderer>().enabled = true;
            StartCoroutine("PlayerRenderActivation");
	    }
	    else
	    {
            // Outside views always show the mesh and cancel any hide that is still waiting.
            StopCoroutine("PlayerRenderActivation");
            GetComponent<MeshRenderer>().enabled = true;
            if (isTurretMode)
            {
                CameraManager.Instance.changeCameraState(CameraManager.CameraType.stackToTarget, externCameraPositionShoot, true, !IsGyroController);
            }
            else
            {
                CameraManager.Instance.changeCameraState(CameraManager.CameraType.followTarget, externCameraPosition, true, !IsGyroController);
            }
	        
	    }
        
    }


    // =========================================


    public void switchMovementType()
    {
        switchMovementType(!isTurretMode);
    }

    public void switchMovementType(bool isTurret)
    {
        isTurretMode = isTurret;

        AudioManager._this.PlaySound(AudioManager._this.woosh, 1);

        updateMovementType();
        
        UpdateCamera();
    }




    private void updateMovementType()
    {
        if (isTurretMode)
        {
            shipController.enabled = false;
            turretController.enabled = true;
            // Turret mode stops the engine flame emitters; ship mode restarts them below.
            foreach (ParticleEmitter ps in flame.GetComponentsInChildren<ParticleEmitter>())
            {
                ps.emit = false;
            }
        }
        else
        {
            foreach (ParticleEmitter ps in flame.GetComponentsInChildren<ParticleEmitter>())
            {
                ps.emit = true;
            }
            shipController.enabled = true;
            turretController.enabled = false;

            // Recentres the ship only under touch steering, and only when the object is active,
            // because coroutines cannot start on an inactive object.
            if (!IsGyroController && gameObject.activeInHierarchy)
            {
                StartCoroutine(backToCenterCoroutine());
            }
        }
    }


    public bool isVibration = true;

    public void switchGyroMode()
    {
        switchGyroMode(!IsGyroController);
    }

    public void switchVibration()
    {
        isVibration = !isVibration;
        PlayerPrefs.SetInt("isVibration", isVibration ? 1 : 0);
        
    }


    public void switchGyroMode(bool isGyroMode)
    {
        // Without a gyroscope the request is ignored, and the current mode and camera stay as they
        // are.
        if (SystemInfo.supportsGyroscope)
        {
            IsGyroController = isGyroMode;
            updateGyroMode();

            UpdateCamera();
        }
    }



    void updateGyroMode()
    {
        if (IsGyroController)
        {
            // While the gyroscope steers, neither controller applies its own rotation.
            shipController.doRotation = false;
            turretController.doRotation = false;
        }
        else
        {
            shipController.doRotation = true;
            turretController.doRotation = true;
        }
    }

    IEnumerator backToCenterCoroutine()
    {
        float t = 0;

        Quaternion startRot = transform.parent.localRotation;
        // Blends over about one second of scaled time (roughly 60 frames at 60 fps); the line
        // after the loop snaps exactly to the rest rotation.
        while (t < 1)
        {
            transform.parent.localRotation = Quaternion.Lerp(startRot, rotSave, t);
            t += Time.deltaTime;
            yield return null;
        }

        transform.parent.localRotation = rotSave;
    }

    void OnDisable()
    {
        transform.parent.localRotation = rotSave;
    }

    public void objectTakeDamage(GameObject theGameObject, int dmg)
    {
        // The shake amount uses integer division, so 5 damage gives 2 and 1 damage gives 0.
        Singleton<CameraManager>.Instance.shake(0.5f, dmg/2);
        if (isVibration)
        {
            Handheld.Vibrate();
        }
    }
}
