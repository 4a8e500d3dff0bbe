/*
 * Runs the game loop over a set of goal planets. Each planet reached starts a new phase, and each
 * full pass through the planets builds a new galaxy. GenerateGalaxy finds objects tagged
 * PlaneteToReach, sorts them by name, and gives them materials, sizes and positions around the
 * sun. startNextPlanet heals the player, clears the field through Reset, draws the next
 * GameManagerPhase by weight and marks the next goal with WinPlanets. Player speed, field of view
 * and sun size scale with ScoreManager's difficulty factor whenever a planet is chosen.
 */
using UnityEngine;
using System;

public class GameManager : Singleton<GameManager> {
	public GameObject sun;

    [HideInInspector]
    public GameObject planeteToReach;

    [HideInInspector]
    public GameObject[] allPlanetsToReach;

    /// <summary>
    /// These are the child phases found in Start; their probaToSpawn weights are normalised so that
    /// they sum to 1.
    /// </summary>
    GameManagerPhase[] spawners;
    [HideInInspector] public GameManagerPhase currentSpawner;

    public GameObject cameraFromPosition;

    [SerializeField]
    Material[] skyboxes;

    public selectionUnitScript selectionObject;

	public string pathToMaterials;

    [HideInInspector]
    public float mTotProba;


    public SpaceController playerSpeedController;
    float _speedOrigPlayer;
    [HideInInspector]
    public float coefSpeedPlayer;

    [SerializeField]
    AnimationCurve planetePosition;

    public float TimeForHelp = 5;

    public int lifeEarnPerPhase = 30;

    public float CoefDifficultySpeed = 1;
    public float CoefDifficultyFieldOfView = .2f;


    void Awake()
    {
        // Runs in Awake, so the planets are placed before any Start runs.
        GenerateGalaxy();
    }

	void Start () 
	{
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        spawners = GetComponentsInChildren<GameManagerPhase>();
        // Must come after the spawner lookup, because it divides each phase's weight by their sum.
        GameManagerPhaseTimeToSpawnRegulator();

        // The base speed for difficulty scaling. Later speeds are computed from it rather than
        // from the current maxVelocity, so increases do not compound.
        _speedOrigPlayer = playerSpeedController.maxVelocity;
	}

    bool firstPhase = true;

    int _currentGalaxyGenereted = -1;

    /// <summary>
    /// Resets the score and calls ReadyGalaxy before startNextPlanet, so the planet index and
    /// galaxy count come from the fresh score. Health is then set to full, which overrides the
    /// phase bonus.
    /// </summary>
    public void restartTheGame(int initGalaxy = 0)
    {
        // Makes the next startNextPhase use the first spawner instead of a random draw.
        firstPhase = true;
        Singleton<ScoreManager>.Instance.resetCurrentGameScore();
        Singleton<ScoreManager>.Instance.ReadyGalaxy(initGalaxy);
        startNextPlanet();
        Player._this.UpdateCamera();
        Player._this.GetComponent<Destructible>().currentHealth = Player._this.GetComponent<Destructible>().MaximumHealth;
    }

	void FindNewPlanete()
	{
        // The previous goal loses its WinPlanets marker and gets its Planet component back.
        if (planeteToReach != null)
        {
            Destroy(planeteToReach.GetComponent<WinPlanets>());
            planeteToReach.GetComponent<Planet>().enabled = true;
        }
        // The index wraps with the landing count: 7 landings over 5 planets selects index 2 on the
        // second pass.
        planeteToReach = allPlanetsToReach[Singleton<ScoreManager>.Instance.GetCurrentGameScore().GetNumberPlanetLanded() % allPlanetsToReach.Length];
        planeteToReach.AddComponent<WinPlanets>();
        planeteToReach.GetComponent<Planet>().enabled = false;
        selectionObject.target = planeteToReach;

        

        // The player's grandparent goes back to the origin, facing the same way as
        // cameraFromPosition.
        Player._this.transform.parent.parent.rotation = cameraFromPosition.transform.rotation;
        Player._this.transform.parent.parent.position = Vector3.zero;

        Player._this.GetComponent<Destructible>().goAlive();


        // Speed grows linearly with difficulty. A base of 10, factor 0.5 and CoefDifficultySpeed 1
        // give 15, so coefSpeedPlayer becomes 1.5.
        playerSpeedController.maxVelocity = _speedOrigPlayer + _speedOrigPlayer * Singleton<ScoreManager>.Instance.getDifficultyFactor() * CoefDifficultySpeed;
        playerSpeedController.maxVelocityBoost = playerSpeedController.maxVelocity;
        coefSpeedPlayer = playerSpeedController.maxVelocity / _speedOrigPlayer;
        // Base 60, coefficient 1.5 and 0.2 give 60 + 60 × 1.5 × 0.2 = 78, which the CameraManager
        // setter then clamps to 50–110.
        Singleton<CameraManager>.Instance.mCurrentFieldOfView = Singleton<CameraManager>.Instance.mOrigineFieldOfView + Singleton<CameraManager>.Instance.mOrigineFieldOfView * coefSpeedPlayer * CoefDifficultyFieldOfView;

        sun.transform.localScale = Vector3.one * StartMenu.SizeScale * coefSpeedPlayer;

	}

    int CompareObNames(GameObject x, GameObject y)
    {
        return x.name.CompareTo(y.name);
    }


    /// <summary>
    /// Clears the field: it kills the player without animation, removes tagged particles, sends
    /// asteroids through leavingArea, kills big spawns and stops the phases. spawners is still null
    /// when Awake reaches this method through GenerateGalaxy.
    /// </summary>
    public void Reset()
    {
        Player._this.GetComponent<Destructible>().goDeathNoAnimationNoBroadcastListenner();
        GameObject[] particles = GameObject.FindGameObjectsWithTag("ParticleToClean");
        foreach (GameObject spawned in particles)
        {
            Destroy(spawned);
        }

        GameObject[] asteroidsToClean = GameObject.FindGameObjectsWithTag("SpawnedAsteroides");
        foreach (GameObject spawned in asteroidsToClean)
        {
            // Objects that have the tag but no Asteroides component are skipped.
            Asteroides asteroid = spawned.GetComponent<Asteroides>();
            if (asteroid != null)
            {
                asteroid.leavingArea();
            }
        }

        GameObject[] spawnedBig = GameObject.FindGameObjectsWithTag("SpawnedBig");
        foreach (GameObject spawned in spawnedBig)
        {
            spawned.GetComponent<Destructible>().goDeathNoAnimation();
        }

        if (spawners != null)
        {
            foreach (var item in spawners)
            {
                item.MyStop();
            }
        }

    }

    /// <summary>
    /// Normalises the weights; for example, 1, 1 and 2 become 0.25, 0.25 and 0.5.
    /// </summary>
    void GameManagerPhaseTimeToSpawnRegulator()
    {
        mTotProba = 0;

        foreach (var item in spawners)
        {
            mTotProba += item.probaToSpawn;
        }


        foreach (var item in spawners)
        {
            item.probaToSpawn = item.probaToSpawn / mTotProba;
        }

        mTotProba = 1;
    }

    public void startNextPhase()
    {
        if (firstPhase)
        {
            firstPhase = false;
            currentSpawner = spawners[0];
        }
        else
        {
            // Weighted draw with weights 0.25, 0.25 and 0.5: a roll of 0.6 drops to 0.35, then
            // 0.1, then -0.4, so the third phase is selected.
            var proba = UnityEngine.Random.Range(0.0f, mTotProba);
            foreach (var spawn in spawners)
            {
                proba -= spawn.probaToSpawn;
                if (proba <= 0)
                {
                    currentSpawner = spawn;
                    break;
                }
            }
        }
        // ScoreManager is told about the new phase before the chosen phase starts.
        Singleton<ScoreManager>.Instance.startNextPhase();
        currentSpawner.MyStart();
    }

    public void startNextPlanet()
    {
        // A new galaxy is built only when the landing count crosses into another multiple of the
        // planet count.
        if (_currentGalaxyGenereted != CurrentGalaxyCount)
        {
            Singleton<AchievementsManager>.Instance.GalaxyChanged(CurrentGalaxyCount);
            GenerateGalaxy();
        }

        var health = Player._this.GetComponent<Destructible>().currentHealth;
        Reset();
        // Heals by lifeEarnPerPhase within 0 to MaximumHealth; for example, 90 with a bonus of 30
        // and a maximum of 100 becomes 100.
        health = Mathf.Clamp(health + lifeEarnPerPhase, 0, Player._this.GetComponent<Destructible>().MaximumHealth);
        Player._this.GetComponent<Destructible>().updateDyingEffects();
        
        startNextPhase();
        FindNewPlanete();
        
        // Written back last, after Reset's death call and FindNewPlanete's goAlive, so the clamped
        // value is the one the player keeps.
        Player._this.GetComponent<Destructible>().currentHealth = health;
        Singleton<AchievementsManager>.Instance.NewPlanets(Singleton<ScoreManager>.Instance.GetCurrentGameScore().GetNumberPlanetLanded());
    }

    public int CurrentGalaxyCount
    {
        get
        {
            // The galaxy index is the number of completed passes: 12 landings over 5 planets gives
            // floor(2.4) = 2.
            return (int)Math.Floor((double)Singleton<ScoreManager>.Instance.GetCurrentGameScore().GetNumberPlanetLanded() / allPlanetsToReach.Length);
        }
    }

    public Material CurrentSkybox
    {
        get
        {
            // Skyboxes repeat once there are more galaxies than skyboxes.
            return skyboxes[CurrentGalaxyCount % skyboxes.Length];
        }
    }

    private void GenerateGalaxy()
    {
        Reset();
        Debug.LogWarning("Generate Galaxy");

        allPlanetsToReach = GameObject.FindGameObjectsWithTag("PlaneteToReach");
        // Sorting by name fixes the order that FindNewPlanete's wrapping index walks through.
        Array.Sort(allPlanetsToReach, CompareObNames);

        Material[] mat = Resources.LoadAll<Material>(pathToMaterials);

        // Integer Random.Range excludes its upper bound, so the first material index runs from 0
        // to Length − 2. Later planets take the following materials in turn, wrapping to 0.
        int i = UnityEngine.Random.Range(0, mat.Length - 1);
        int count = 0;
        foreach (GameObject planet in allPlanetsToReach)
        {
            count++;
            planet.GetComponentInChildren<Renderer>().material = mat[i];
            i = (i + 1) % mat.Length;
            planet.transform.localScale = Vector3.one * UnityEngine.Random.Range(.3f, .6f);
            // count is raised before it is used, so the curve is sampled from 1/n up to 1 and
            // scaled by 3.1 along local x.
            planet.transform.localPosition = new Vector3(planetePosition.Evaluate((float)count / allPlanetsToReach.Length) * 3.1f, 0, 0);
            planet.transform.LookAt(sun.transform.position);
            // Facing the sun first gives the up and right axes used for the orbit: a spin of 0–359
            // degrees, then a tilt of −20 to 19 degrees.
            planet.transform.RotateAround(sun.transform.position, planet.transform.up, UnityEngine.Random.Range(0, 360));
            planet.transform.RotateAround(sun.transform.position, planet.transform.right, UnityEngine.Random.Range(-20, 20));
        }

        RenderSettings.skybox = CurrentSkybox;
        // Recorded so that startNextPlanet can tell when the galaxy index has moved on.
        _currentGalaxyGenereted = CurrentGalaxyCount;
    }
}
