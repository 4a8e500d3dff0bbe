// The scene that Unity would load: every object, component and wired field, and the prefabs.
using System;
using System.Collections.Generic;
using System.Reflection;
using Assets;
using Assets.ResourcesPerso.Scripts.Managers;
using Assets.ResourcesPerso.Scripts.Spawner;
using Assets.ResourcesPerso.Scripts.UI;
using UnityEngine;

/// <summary>
/// Recreates the scene that Build describes, wiring every field directly as a scene loader would.
/// The whole build sits between Engine.BeginLoad and Engine.EndLoad.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Counts the buttons made since Build began. Each button's number picks its spot on the UI
    /// plane.
    /// </summary>
    static int _buttons;

    /// <summary>
    /// The position is local to the parent. SetParent is called with worldPositionStays false, so
    /// the transform is placed straight into the parent's space. For a root object, local and world
    /// positions are the same.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>A private [SerializeField] field, set as Unity's scene loader does.</summary>
    static void Set(object target, string field, object value)
    {
        // The field is looked up by name on the object's runtime type, whether public or private.
        // Private fields declared on a base class are not found by this lookup.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    static UILabel Label(string name, GameObject parent, string text = "")
    {
        UILabel label = Obj(name, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    /// <summary>An NGUI button on a layer of its own (the gaze ray skips Unity's UI layer), on its own spot of the UI plane, so gaze rays tell them apart.</summary>
    static GameObject Button(string name, GameObject panel, string caption, Action onClick)
    {
        // Buttons are laid out eight to a row, 2 units apart from x = -7, with rows 1.5 units
        // apart downward from y = 5, at z = 10 in the panel's parent space. Example: k = 9 gives x
        // = -7 + 1·2 = -5 and y = 5 - 1·1.5 = 3.5. Every k maps to its own spot, and the panel
        // must have a parent.
        int k = _buttons++;
        GameObject go = Obj(name, panel);
        // Setting the world position here overrides the zero local position that Obj gave the
        // button.
        go.transform.position = panel.transform.parent.TransformPoint(new Vector3(-7 + k % 8 * 2, 5 - k / 8 * 1.5f, 10));
        go.layer = 8;
        // The trigger sphere gives a gaze ray something to hit on each button.
        go.AddComponent<SphereCollider>().isTrigger = true;
        go.AddComponent<UIButton>().onClick = onClick;
        // The caption is a child object named after the button. Callers fetch it with
        // GetComponentInChildren(true), so it is found even while its panel is hidden.
        Label(name + "Label", go, caption);
        return go;
    }

    /// <summary>
    /// The curve has two keys: v0 at time 0 and v1 at time 1.
    /// </summary>
    static AnimationCurve Line(float v0, float v1) { return new AnimationCurve(new Keyframe(0, v0), new Keyframe(1, v1)); }

    public static void Build(bool oculus)
    {
        // Resetting the counter makes a second Build place every button on the same spots as the
        // first.
        _buttons = 0;
        Engine.BeginLoad();
        // Each sound is a new AudioClip carrying the given name.
        Func<string, AudioClip> clip = n => new AudioClip(n);

        // The player rig: ship (grandparent), turret (parent), Player. Created before GameManager.
        GameObject ship = Obj("Ship");
        SpaceController shipController = ship.AddComponent<SpaceController>();
        shipController.maxVelocity = 20;
        GameObject turret = Obj("Turret", ship);
        SpaceController turretController = turret.AddComponent<SpaceController>();
        // The turret's controller is given zero maximum velocity and disabled. Only the ship's
        // controller starts in charge of movement, with a maximum of 20.
        turretController.maxVelocity = 0;
        turretController.enabled = false;
        GameObject playerGo = Obj("Player", turret);
        playerGo.tag = "Player";
        playerGo.AddComponent<MeshRenderer>().sharedMaterial = new Material("Ship");
        Destructible playerLife = playerGo.AddComponent<Destructible>();
        playerLife.collisionDamage = 100;
        playerGo.AddComponent<SphereCollider>().radius = 4;
        WeaponsController weapons = playerGo.AddComponent<WeaponsController>();
        LaserBeam laser = playerGo.AddComponent<LaserBeam>();
        laser.maxLength = 600;
        laser.speed = 1500;
        laser.lenghtLaser = 40;
        laser.timeToReload = 0.2f;
        laser.fireSounds = new[] { clip("Laser") };
        laser.explosionOnHitSounds = new[] { clip("Explosion") };
        Player player = playerGo.AddComponent<Player>();
        player.shipController = shipController;
        player.turretController = turretController;
        player.weaponsController = weapons;
        player.flame = Obj("Flame", playerGo, 0, 0, -3);
        player.flame.AddComponent<ParticleEmitter>();
        // The three camera anchors are children of Player, so they move with it. One sits just
        // above and ahead, one behind and above, and the shooting view sits farther back and
        // higher.
        player.interneCameraPosition = Obj("InternCameraPosition", playerGo, 0, 0.5f, 1);
        player.externCameraPosition = Obj("ExternCameraPosition", playerGo, 0, 6, -25);
        player.externCameraPositionShoot = Obj("ExternCameraPositionShoot", playerGo, 0, 10, -30);

        // The explosion prefab.
        GameObject explosion = Obj("Explosion");
        explosion.tag = "ParticleToClean";
        explosion.AddComponent<Detonator>();
        GameObject sparks = Obj("Sparks", explosion);
        sparks.AddComponent<ParticleEmitter>();
        sparks.AddComponent<particleSizeAdapter>();
        // The explosion becomes a prefab only after Sparks is attached, so the prefab includes the
        // sparks.
        Engine.MakePrefab(explosion);
        laser.explosionsEffect = new[] { explosion };

        // The asteroid prefab and its pool.
        GameObject asteroid = Obj("Asteroid");
        asteroid.tag = "SpawnedAsteroides";
        asteroid.transform.localScale = Vector3.one * 16;
        Destructible rockLife = asteroid.AddComponent<Destructible>();
        rockLife.MaximumHealth = 3;
        rockLife.collisionDamage = 20;
        asteroid.AddComponent<Rigidbody>();
        asteroid.AddComponent<SphereCollider>();
        asteroid.AddComponent<AsteroidsMoveStreight>();
        asteroid.AddComponent<Asteroides>();
        Engine.MakePrefab(asteroid);
        PoolManagerAsteroides pool = Obj("AsteroidPool").AddComponent<PoolManagerAsteroides>();
        // The pool is given the asteroid prefab to copy, and two pool managers elsewhere share
        // this one pool.
        pool.objectToInstantiate = asteroid;
        pool.numberOfStages = 2;
        pool.countPerStage = 15;

        // The sun at the origin, where every flight starts: GameManager scales it (planets are its children) with the
        // ship's speed. Its menu scale keeps the planets' triggers away from the ship there too.
        GameObject sun = Obj("Sun");
        // A scale of 100 multiplies the local offsets of all the sun's children. Rock at local (2,
        // 0, 0) lies 200 units out, and TrajetCamera at local (0, 1, -5) sits at world (0, 100,
        // -500).
        sun.transform.localScale = Vector3.one * 100;
        GameObject trajet = Obj("TrajetCamera", sun, 0, 1, -5);
        TournerSimple trajetTurn = trajet.AddComponent<TournerSimple>();
        trajetTurn.target = sun;
        trajetTurn.speedRotateAroundSun = 0.05f;
        GameObject rock = Obj("Rock", sun, 2, 0, 0);
        TournerSimple rockTurn = rock.AddComponent<TournerSimple>();
        rockTurn.target = sun;
        rockTurn.speedRotateAroundSun = 0.2f;
        rockTurn.speedRotation = 1;
        // The warning label is made later with the HUD and then handed to each planet.
        UILabel planetWarning = null;
        GameObject[] planets = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            // All eight planets start at the sun's centre, each with a trigger collider and the
            // PlaneteToReach tag.
            GameObject planet = planets[i] = Obj("Planet" + (i + 1), sun);
            planet.tag = "PlaneteToReach";
            planet.AddComponent<SphereCollider>().isTrigger = true;
            Obj("Surface", planet).AddComponent<MeshRenderer>();
            planet.AddComponent<Planet>();
        }
        // Moon, OldMoon, Spinner and OldWorld are root objects, so the sun's scale does not reach
        // them.
        Tourner moon = Obj("Moon", null, 3, 0, 0).AddComponent<Tourner>();
        moon.target = sun.transform;
        moon.speedRotateAroundTarget = 0.5f;
        moon.speedRotateSurElleMeme = 10;
        moon.collapsing = 0.8f;
        moon.drawnLine = true;
        TournerOld oldMoon = Obj("OldMoon", null, 0, 0, 4).AddComponent<TournerOld>();
        oldMoon.target = sun.transform;
        oldMoon.speedRotateAroundTarget = 5;
        Obj("Spinner", null, 0, 2, 0).AddComponent<tourner>();
        PlanetWorldTONOTUSE world = Obj("OldWorld", null, 5, 0, 0).AddComponent<PlanetWorldTONOTUSE>();
        world.target = sun.transform;
        world.speedRotateAroundTarget = 0.1f;
        GameObject asteroidsDeco = Obj("AsteroidsDeco", sun);
        // Because its parent is under the sun, DecoRock at local (0, 0.5, 1.5) sits at world (0,
        // 50, 150).
        Obj("DecoRock", asteroidsDeco, 0, 0.5f, 1.5f);

        // Cameras: the rig that CameraManager moves, the main camera that the head turns, the UI plane.
        GameObject rig = Obj("CameraRig");
        CameraManager cameraManager = rig.AddComponent<CameraManager>();
        cameraManager.transitionCurve = Line(0, 1);
        GameObject cam = Obj("Main Camera", rig);
        // The MainCamera tag is what makes this camera Camera.main, which Show uses for screen
        // positions.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        // The head sits on the camera itself, so its parent is the rig. That is the frame the gaze
        // command converts directions into.
        CardboardHead head = cam.AddComponent<CardboardHead>();
        NGUIRaycast3DHIT gaze = cam.AddComponent<NGUIRaycast3DHIT>();
        // The gaze dot and ring are placed one unit in front of the camera.
        gaze.mDotGaze = Obj("GazeDot", cam, 0, 0, 1).AddComponent<UnityEngine.UI.Image>();
        gaze.mRotatingGaze = Obj("GazeRing", cam, 0, 0, 1).AddComponent<UnityEngine.UI.Image>();
        // Every panel lies under UIRoot, a child of the rig, so all button spots resolve in the
        // same frame and move with the rig.
        GameObject ui = Obj("UIRoot", rig);
        GameObject deadCamera = Obj("DeadCamera");
        CameraAround around = deadCamera.AddComponent<CameraAround>();
        around.speed = 15;

        GameObject vr = Obj("CameraManagerVR");
        // Only one VR manager is added, chosen by the flag. The Cardboard variant has its private
        // camera and head fields filled through Set.
        if (oculus)
        {
            vr.AddComponent<CameraManagerVROculus>();
        }
        else
        {
            CameraManagerVRCardboard cardboard = vr.AddComponent<CameraManagerVRCardboard>();
            Set(cardboard, "_uiCamera2D", Obj("UICamera2D", vr).AddComponent<UICamera>());
            UICamera left = Obj("UICameraLeft", vr).AddComponent<UICamera>(), right = Obj("UICameraRight", vr).AddComponent<UICamera>();
            // Both per-eye UI cameras start disabled.
            left.enabled = right.enabled = false;
            Set(cardboard, "_uiCamera3D", new[] { left, right });
            Set(cardboard, "_cardboardHead", head);
        }

        // Managers.
        AudioManager audio = Obj("AudioManager").AddComponent<AudioManager>();
        audio.bipMenu = clip("Bip");
        audio.woosh = clip("Woosh");
        ScoreManager score = Obj("ScoreManager").AddComponent<ScoreManager>();
        score._difficultyCurveSpawn = Line(0.1f, 1);
        Obj("AchievementsManager").AddComponent<AchievementsManager>();
        Obj("AdvertManager").AddComponent<AdvertManager>().adUnitId = "interstitial-unit";
        Obj("Tutorial").AddComponent<Tutorial>();
        GameObject selection = Obj("SelectionMarker");
        GameObject startDirection = Obj("StartDirection");

        // The HUD.
        GameObject hud = Obj("UIFlyingShip", ui);
        // The HUD starts inactive. Its children, including every HUD button, are hidden with it.
        hud.SetActive(false);
        UIFlyingShip flying = hud.AddComponent<UIFlyingShip>();
        flying.UIFlyingShipNGUI = hud;
        flying.WeaponController = weapons;
        flying.SliderLaserEnergy = Obj("LaserEnergySlider", hud).AddComponent<UISlider>();
        flying.HealthSlider = Obj("HealthSlider", hud).AddComponent<UISlider>();
        flying.ScoreLabel = Label("ScoreLabel", hud);
        Button("PauseButton", hud, "Pause", flying.PauseButton);
        Button("CameraButton", hud, "Camera", flying.ChangeCameraButton);
        // The Movement button's own caption label is handed over as MovementLabel.
        flying.MovementLabel = Button("MovementButton", hud, "Turret Mode", flying.MovementButton).GetComponentInChildren<UILabel>(true);
        // The Fire button gets no click action. A fireButton component holding the weapons
        // controller is added to it instead.
        GameObject fire = Button("FireButton", hud, "Fire", null);
        fire.AddComponent<fireButton>().weapon = weapons;
        UILabel phaseWarning = Label("PhaseWarning", hud);
        // Kept disabled, so Show leaves it out until something enables it.
        phaseWarning.enabled = false;
        phaseWarning.gameObject.AddComponent<TweenAlpha>();
        planetWarning = Label("PlanetWarning", hud, "Too close to a planet !");
        planetWarning.gameObject.SetActive(false);
        // All eight planets share the one inactive warning object.
        foreach (GameObject planet in planets) planet.GetComponent<Planet>().mWarningText = planetWarning.gameObject;
        GameObject arrows = Obj("UIArrows", ui);
        UIArrowTarget arrow = arrows.AddComponent<UIArrowTarget>();
        Set(arrow, "_arrow", Obj("Arrow", arrows));
        Set(arrow, "_minAngleDisplay", 20f);
        Set(arrow, "isTargetingPlanet", true);
        flying.UIArrows = arrows;
        // The Fire button is the only entry in this component's list.
        Set(Obj("AutoDeactivationIf3D").AddComponent<AutoDeactivationIf3D>(), "_toDeactivate", new[] { fire });

        // The game: two hazard phases with their spawners.
        GameObject gmGo = Obj("GameManager");
        GameManager gm = gmGo.AddComponent<GameManager>();
        gm.sun = sun;
        gm.cameraFromPosition = startDirection;
        Set(gm, "skyboxes", new[] { new Material("Skybox1"), new Material("Skybox2"), new Material("Skybox3") });
        gm.selectionObject = selection.AddComponent<selectionUnitScript>();
        gm.pathToMaterials = "Planets";
        gm.playerSpeedController = shipController;
        Set(gm, "planetePosition", Line(0.1f, 0.4f));
        // The two phases are children of the GameManager object.
        GameManagerPhase field = Obj("AsteroidField", gmGo).AddComponent<GameManagerPhase>();
        // probaToSpawn is set only on the asteroid field.
        field.probaToSpawn = 3;
        field.durationMin = 40;
        field.durationMax = 60;
        field.WarningText = "Asteroid field !";
        GameManagerPhase nebula = Obj("Nebula", gmGo).AddComponent<GameManagerPhase>();
        nebula.durationMin = 20;
        nebula.durationMax = 30;
        nebula.WarningText = "Nebula ahead !";
        nebula.gameObject.AddComponent<FogEnhenced>();
        foreach (GameManagerPhase phase in new[] { field, nebula })
        {
            // Each phase's music is named after its object, giving "AsteroidFieldMusic" and
            // "NebulaMusic". Both phases share one warning label and the HUD.
            phase.music = clip(phase.name + "Music");
            phase.textWarning = phaseWarning;
            phase.uiFlyingShip = flying;
        }
        // The field phase holds SpawnOnNumber and SpawnOnTime, and the nebula holds
        // SpawnOnTimeNormal and SpawnOnNumberLittle. The two spawners that take the pool directly
        // both get the same one.
        SpawnOnNumber onNumber = Obj("SpawnOnNumber", field.gameObject).AddComponent<SpawnOnNumber>();
        onNumber.distanceToSpawnMin = 250;
        onNumber.distanceToSpawnMax = 450;
        onNumber.velocityMinOrigine = 1;
        onNumber.velocityMaxOrigine = 3;
        onNumber.spawnNumber = 3;
        onNumber.pool = pool;
        SpawnOnTime onTime = Obj("SpawnOnTime", field.gameObject).AddComponent<SpawnOnTime>();
        onTime.SpawnTime = 10;
        SpawnOnTimeNormal onTimeNormal = Obj("SpawnOnTimeNormal", nebula.gameObject).AddComponent<SpawnOnTimeNormal>();
        onTimeNormal.distanceToSpawnMin = 250;
        onTimeNormal.distanceToSpawnMax = 450;
        onTimeNormal.spawnNumber = 2;
        onTimeNormal.randomStageToSpawn = true;
        onTimeNormal.pool = pool;
        SpawnOnNumberLittle onNumberLittle = Obj("SpawnOnNumberLittle", nebula.gameObject).AddComponent<SpawnOnNumberLittle>();
        onNumberLittle.SpawnNumberStart = 6;
        onNumberLittle.FactorDifSpawn = 2;
        // Both objects fit an array of SpawnOnNumberAsteroidsLittle, so this one loop sets the
        // fields they share.
        foreach (SpawnOnNumberAsteroidsLittle little in new SpawnOnNumberAsteroidsLittle[] { onTime, onNumberLittle })
        {
            little.Pool = pool;
            little.AreaOfSpawnMaxOrig = 20;
            little.AreaOfSpawnCollisionDepthOrigin = 150;
            little.mSafeSpawnDistance = 100;
            little.VelocityMinOrigine = 1;
            little.VelocityMaxOrigine = 2;
            little.IsRandomVelocityDirection = false;
            little.AreaRandomVelocityDirection = 12;
        }

        // The menu panels.
        GameObject startPanel = Obj("UIStartMenu", ui);
        // Of the three menu panels, only the start panel begins shown.
        GameObject selectPanel = Obj("UISelectGalaxy", ui);
        selectPanel.SetActive(false);
        GameObject optionsPanel = Obj("UIOptionsPanel", ui);
        optionsPanel.SetActive(false);
        StartMenu menu = Obj("StartMenu").AddComponent<StartMenu>();
        menu.Music = clip("MenuMusic");
        menu.TimeScale = 1;
        menu.TrajetCamera = trajet;
        menu.UiflyingShip = flying;
        menu.Sun = sun;
        menu.AsteroidsDeco = asteroidsDeco;
        menu.UIStartMenu = startPanel;
        menu.UISelectGalaxy = selectPanel;
        menu.Sound = new[] { clip("Credits1"), clip("Credits2"), clip("Credits3") };
        // The Continue button's caption label, which starts as "Start", is stored in the menu's
        // private field.
        Set(menu, "_continueText", Button("ContinueButton", startPanel, "Start", menu.Continue).GetComponentInChildren<UILabel>(true));
        Set(menu, "_selectGalaxy", Button("SelectGalaxyButton", startPanel, "Select galaxy", menu.SelectGalaxy));
        for (int g = 0; g <= 10; g++)
        {
            // Each lambda needs its own copy because the loop variable g is shared across
            // iterations. Without the copy, every button would start galaxy 11.
            int galaxy = g;
            // Eleven buttons, numbered 0 to 10. They continue the shared count, so Galaxy0 is
            // button 6 and Galaxy10 is button 16, which puts it at x = -7, y = 5 - 2·1.5 = 2.
            Button("Galaxy" + g, selectPanel, "G " + g, () => menu.StartGame(galaxy));
        }
        Button("CreditsButton", startPanel, "Credits", menu.CreditButton);

        UIOptions options = Obj("UIOptions").AddComponent<UIOptions>();
        options.UIOptionsManager = optionsPanel;
        Button("OptionsButton", startPanel, "Options", () => options.StartUI(startPanel));
        // The option buttons start with empty captions, and their labels are handed to UIOptions.
        options.gyroscopicControlActive = Button("GyroButton", optionsPanel, "", options.switchGyroscopicControl).GetComponentInChildren<UILabel>(true);
        options.Camera3DActive = Button("VRButton", optionsPanel, "", options.switch3DCamera).GetComponentInChildren<UILabel>(true);
        options.musicActive = Button("MusicButton", optionsPanel, "", options.switchMusic).GetComponentInChildren<UILabel>(true);
        options.soundsActive = Button("SoundsButton", optionsPanel, "", options.switchSounds).GetComponentInChildren<UILabel>(true);
        options.InvertVerticalAxisActive = Button("InvertAxisButton", optionsPanel, "", options.switchInvertedAxis).GetComponentInChildren<UILabel>(true);
        options.VibrationActive = Button("VibrationButton", optionsPanel, "", options.switchVibration).GetComponentInChildren<UILabel>(true);
        options.AutoShoot = Button("AutoShootButton", optionsPanel, "", options.switchAutoShoot).GetComponentInChildren<UILabel>(true);
        Button("OptionsBackButton", optionsPanel, "Back", options.StopUI);

        // Game over / win / pause panel.
        GameObject overPanel = Obj("UIGameOver", ui);
        UIGameOver over = overPanel.AddComponent<UIGameOver>();
        over.title = Label("Title", overPanel);
        over.ReachedPlanetScore = Label("ReachedPlanets", overPanel);
        over.ReachedPlanetScore.gameObject.AddComponent<Animation>();
        over.ThisFlyTimeScore = Label("ThisFlyTime", overPanel);
        over.TotalFlyTimeScore = Label("TotalFlyTime", overPanel);
        over.AsteroidsDestroyedScore = Label("AsteroidsDestroyed", overPanel);
        over.ScoreScore = Label("Score", overPanel);
        over.tips = Label("Tips", overPanel);
        over.tipsToDisplay = new[] { "Hold Fire to shoot asteroids", "Follow the arrow to the target planet", "Landing heals your ship" };
        over.musicWin = clip("WinMusic");
        over.musicLose = clip("LoseMusic");
        over.deadCamera = around;
        over.nextButton = Button("NextButton", overPanel, "Continue", over.startNextPhase).GetComponentInChildren<UILabel>(true);
        Button("ForfeitButton", overPanel, "Forfeit", over.OnForfeitButtonPress);

        // Leaderboard with its template row, name input and share button.
        GameObject boardPanel = Obj("UILeaderboard", ui);
        UILeaderboard board = boardPanel.AddComponent<UILeaderboard>();
        board.UIGameOverNGUI = overPanel;
        // Each list starts with a single label: one rank, one name and one score.
        board.number = new List<UILabel> { Label("Rank", boardPanel) };
        board.names = new List<UILabel> { Label("Name", boardPanel) };
        board.scores = new List<UILabel> { Label("Points", boardPanel) };
        board.input = Obj("NameInput", boardPanel).AddComponent<UIInput>();
        UIInputBlink blink = board.input.gameObject.AddComponent<UIInputBlink>();
        // The blinking label is a child of the name input.
        blink.uiLabel = Label("NameInputLabel", board.input.gameObject);
        blink.timeToBlink = 0.5f;
        Button("LeaderboardButton", startPanel, "Leaderboard", () => board.SetVisible(startPanel));
        Button("LeaderboardBackButton", boardPanel, "Back", board.back);
        // The Share button gets no click action. A UILeaderboardShare component is added to it
        // instead.
        Button("ShareButton", boardPanel, "Share", null).AddComponent<UILeaderboardShare>();

        // The question dialog.
        UIYesNo yesNo = Obj("UIYesNo", ui).AddComponent<UIYesNo>();
        yesNo.panel = Obj("YesNoPanel", yesNo.gameObject);
        yesNo.text = Label("Question", yesNo.panel);
        yesNo.yesButton = Button("YesButton", yesNo.panel, "Yes", yesNo.Yes);
        yesNo.noButton = Button("NoButton", yesNo.panel, "No", yesNo.No);
        yesNo.okButton = Button("OkButton", yesNo.panel, "Ok", yesNo.Ok);
        yesNo.yesLabel = yesNo.yesButton.GetComponentInChildren<UILabel>(true);
        yesNo.noLabel = yesNo.noButton.GetComponentInChildren<UILabel>(true);
        yesNo.okLabel = yesNo.okButton.GetComponentInChildren<UILabel>(true);
        // The panel is hidden after its three buttons are made, so they are hidden along with it.
        yesNo.panel.SetActive(false);

        // The six panels passed here are every panel built above except the HUD.
        Obj("UIManager").AddComponent<UIManager>().panels = new[] { startPanel, selectPanel, optionsPanel, overPanel, boardPanel, yesNo.panel };

        Engine.EndLoad();
    }
}
