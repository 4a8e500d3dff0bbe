/*
 * Runs the title screen and the switch into play. Init puts the scene back into its menu state: it
 * resets the game, places the player at the origin and the sun at its stored scale, and starts the
 * menu camera path, time scale and music. It also restores the saved planet speeds and sets a
 * start or continue label from the galaxy achievement. StartGame does the reverse: it enlarges the
 * sun, restores normal time, restarts the game at a galaxy, hides the menu objects, slows the
 * sun's children and shows the flying-ship UI. Start runs Init once and, when 3D can be activated,
 * either asks whether to use VR mode or reports that the device cannot.
 */
using UnityEngine;
using System.Collections.Generic;


public class StartMenu : Singleton<StartMenu>
{
    public AudioClip Music;
    public float TimeScale;
    public static float SizeScale = 2000f;

    Vector3 originalSunScale;
    public GameObject TrajetCamera;
    public Assets.ResourcesPerso.Scripts.UI.UIFlyingShip UiflyingShip;

    [SerializeField] private UILabel    _continueText;
    [SerializeField] private GameObject _selectGalaxy;
    public GameObject Sun;
    public GameObject AsteroidsDeco;
    public GameObject UIStartMenu;
    public GameObject UISelectGalaxy;
    public AudioClip[] Sound;

    bool initialized = false;
    static System.Action dm;

    int currentSound = 1;

    //Store sun rotation speed
    List<float> saveSpeedRotation = new List<float>();


    // Use this for initialization
    void Awake()
    {
        // Captured before any StartGame call, so Init can undo the SizeScale enlargement.
        originalSunScale = Sun.transform.localScale;

    }


    // Use this for initialization
    void Start()
    {
        initialized = true;
        Init();
        Singleton<CameraManager>.Instance.transform.position = TrajetCamera.transform.position;

        if (Singleton<CameraManagerVR>.Instance.Is3DActivable)
        {
            if (Singleton<CameraManagerVR>.Instance.Is3DWorking())
            {
                Singleton<UIYesNo>.Instance.Activate(
                    delegate ()
                    {
                        // Only the yes answer turns VR on; the other answer leaves the current
                        // mode as it is.
                        Singleton<CameraManagerVR>.Instance.Is3DMode = true;
                    },
                    null,
                    "Activate VR Mode ?",
                    true,
                    true,
                    "VR Mode",
                    "Normal mode",
                    "Ok");
            }
            else
            {
                Singleton<UIYesNo>.Instance.Activate(
                    null,
                    null,
                    "Your device cannot use VR Mode",
                    yesCancel: false,
                    _viewZoomForce: true);
            }

        }


    }

    public void Init()
    {
        Singleton<GameManager>.Instance.Reset();
        Player._this.transform.parent.parent.position = Vector3.zero;

        //We have to reset the parent of camera, because it is child of sun, and sun have been scaled up
        Transform sunTr = Singleton<CameraManager>.Instance.transform.parent;
        Vector3 cameraScale = Singleton<CameraManager>.Instance.transform.localScale;
        // The camera's local scale is saved before the sun is resized and written back once the
        // camera is returned to its earlier parent, so the camera is not left scaled by the sun's
        // change.
        Singleton<CameraManager>.Instance.transform.parent = Sun.transform;
        Sun.transform.localScale = originalSunScale;
        Singleton<CameraManager>.Instance.transform.parent = sunTr;
        Singleton<CameraManager>.Instance.transform.localScale = cameraScale;


        UIStartMenu.SetActive(true);
        AsteroidsDeco.SetActive(true);

        // Launch motion
        Singleton<CameraManager>.Instance.changeCameraState(CameraManager.CameraType.stackToTarget, TrajetCamera, true, doRotation: true);

        // The menu runs at the configured TimeScale; StartGame sets it back to 1.
        Time.timeScale = TimeScale;

        //Start music
        AudioManager._this.PlayMusic(Music, true, 1);


        //Reset sun rotation speed
        if (saveSpeedRotation.Count != 0)
        {
            // The list is empty on the first Init; afterwards speeds are restored by position,
            // which depends on GetComponentsInChildren returning the same components in the same
            // order as in StartGame.
            int cpt = 0;
            foreach (TournerSimple component in Sun.GetComponentsInChildren<TournerSimple>())
            {
                component.speedRotateAroundSun = saveSpeedRotation[cpt];
                cpt++;
            }

        }

        // if any galaxy is reached
        var galaxyReached = Mathf.Clamp(Singleton<AchievementsManager>.Instance.Achievements[AchievementsManager.AchievementID.Galaxy.ToString()].points,0,10);
        // Galaxy points are clamped to 0..10; with none the button reads Start and galaxy
        // selection is hidden, otherwise the button shows a label such as "Continue (G 3)".
        if (galaxyReached == 0)
        {
            _continueText.text = "Start";
            _selectGalaxy.SetActive(false);
        }
        else
        {
            _continueText.text = "Continue (G " + galaxyReached + ")";
            _selectGalaxy.SetActive(true);
        }

    }

    public void Continue()
    {
        AudioManager._this.PlaySound(AudioManager._this.bipMenu, 1);
        // Uses the same clamped value as the label, so Continue resumes at the galaxy shown.
        int galaxyReached = Mathf.Clamp(Singleton<AchievementsManager>.Instance.Achievements[AchievementsManager.AchievementID.Galaxy.ToString()].points, 0, 10);
        StartGame(galaxyReached);

    }

    public void SelectGalaxy()
    {
        AudioManager._this.PlaySound(AudioManager._this.bipMenu, 1);
        UIStartMenu.SetActive(false);
        UISelectGalaxy.SetActive(true);
    }

    public void StartGame(int galaxy = 0)
    {
        // The sun is scaled up uniformly to SizeScale, 2000 by default, for the flight.
        Sun.transform.localScale = new Vector3(SizeScale, SizeScale, SizeScale);

        Singleton<CameraManager>.Instance.transform.position = TrajetCamera.transform.position;

        Time.timeScale = 1;

        Singleton<GameManager>.Instance.restartTheGame(galaxy);
        // Setting the running state starts the fly-time counting in ScoreManager.Update.
        Singleton<Assets.ResourcesPerso.Scripts.UI.UIGameOver>.Instance.currentState = Assets.ResourcesPerso.Scripts.UI.UIGameOver.State.GameIsRunning;
        UIStartMenu.SetActive(false);
        UISelectGalaxy.SetActive(false);
        AsteroidsDeco.SetActive(false);

        //Stop rotation of sun
        saveSpeedRotation.Clear();
        foreach (TournerSimple component in Sun.GetComponentsInChildren<TournerSimple>())
        {
            // Speeds are saved in component order before being cut to 0.001, so Init can restore
            // them.
            saveSpeedRotation.Add(component.speedRotateAroundSun);
            component.speedRotateAroundSun = 0.001f;
        }

        UiflyingShip.gameObject.SetActive(true);
    }


    public void CreditButton()
    {
        // Plays the current clip and advances with wrap-around; with three clips the order is 1,
        // 2, 0, 1. An empty Sound array makes the modulo throw.
        AudioManager._this.PlayMusic(Sound[currentSound % Sound.Length], true, 1);
        currentSound = (currentSound + 1) % Sound.Length;
    }

}
