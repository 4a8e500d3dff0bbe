/*
 * End-to-end xUnit tests that drive the game through the GameTest helpers. Each test launches the
 * game, sometimes with flags such as --gyroscope or --oculus, feeds scripted commands (click,
 * touch, press, gaze, type, wait) through Run, and then checks labels, shown panels, music,
 * positions and saved preferences. Restart is used to check which settings, scores and progress
 * survive into a new run. Every test ends by asserting that Engine.Errors is empty, so an error
 * logged during play fails the test even when every other check passes.
 */
using System.Linq;
using Assets.ResourcesPerso.Scripts.UI;
using UnityEngine;
using Xunit;

public class JobTests : GameTest
{
    [Fact]
    public void LaunchShowsTheMenuWithItsMusicAndTheVrAnswer()
    {
        Launch();
        Assert.Equal("Start", Text("ContinueButtonLabel"));
        Assert.Equal("MenuMusic", AudioManager._this.music.clip.name);
        // Launched without --gyroscope, the opening question says VR is unavailable; in the VR
        // test, the same question offers VR Mode instead.
        Assert.Equal("Your device cannot use VR Mode", Text("Question"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NewGameLaysOutTheGalaxyThenWarnsThenPlaysThePhase()
    {
        Launch();
        Play();
        // A new game starts in galaxy 0, which uses Skybox1; the later tests expect Skybox2 for
        // galaxy 1 and Skybox3 for galaxy 2.
        Assert.Equal("Skybox1", RenderSettings.skybox.name);
        Assert.All(Game.allPlanetsToReach, p => Assert.NotNull(p.GetComponentInChildren<Renderer>().material));
        Assert.Equal("Planet1", Game.planeteToReach.name);
        Assert.False(Shown("UIStartMenu"));
        Assert.Equal(1f, Get<UISlider>("HealthSlider").value);
        Assert.Equal(1f, Get<UISlider>("LaserEnergySlider").value);
        Assert.EndsWith(" pts", Text("ScoreLabel"));
        Assert.True(Get<UILabel>("PhaseWarning").enabled);
        Assert.Equal("Asteroid field !", Text("PhaseWarning"));
        // The phase warning stays up for about three seconds. Waiting 3.1 s passes that point,
        // after which the label hides and the phase music plays.
        Run("wait 3.1");
        Assert.False(Get<UILabel>("PhaseWarning").enabled);
        Assert.Equal("AsteroidFieldMusic", Music);
        Run("wait 0.5");
        Assert.True(Pool.currentSpawned > 0);
        // Spawned rocks must come within 500 units of the ship, not merely exist in the pool.
        Assert.Contains(GameObject.FindGameObjectsWithTag("SpawnedAsteroides"), a => Vector3.Distance(a.transform.position, Ship.position) < 500);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ContinueStartsAtTheReachedGalaxyAndAnyGalaxyCanBeChosen()
    {
        Launch();
        // Recording galaxy 3 as reached is what makes the next run offer Continue at that galaxy.
        Singleton<AchievementsManager>.Instance.GalaxyChanged(3);
        Restart();
        Assert.Equal("Continue (G 3)", Text("ContinueButtonLabel"));
        // OkButton dismisses the opening VR question before the menu can be used.
        Run("click OkButton");
        Run("click ContinueButton");
        Assert.Equal(3, Game.CurrentGalaxyCount);
        Restart();
        Run("click OkButton");
        Run("click SelectGalaxyButton");
        Assert.True(Shown("UISelectGalaxy"));
        Run("click Galaxy2");
        Assert.Equal(2, Game.CurrentGalaxyCount);
        // Choosing Galaxy2 sets a galaxy count of 2, whose skybox is Skybox3, one above the count.
        Assert.Equal("Skybox3", RenderSettings.skybox.name);
        Assert.True(Shown("UIFlyingShip"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FlyingMovesSteersTurretsSwitchesCameraAndSpeedsUpWithDifficulty()
    {
        Launch();
        Play();
        SpaceController ship = Ship.GetComponent<SpaceController>();
        float speed = ship.maxVelocity, view = Camera.main.fieldOfView;
        Vector3 from = Ship.position;
        Run("wait 1");
        // After one second at full speed, the distance flown must equal maxVelocity to one decimal
        // place.
        Assert.Equal(ship.maxVelocity, Vector3.Distance(from, Ship.position), 1);

        Vector3 right = Ship.right, up = Ship.up;
        // The touches treat x 640 and y 360 as the neutral middle: x 1100 steers right and y 700
        // steers up.
        Run("touch 1100 360");
        Run("wait 0.5");
        Assert.True(Vector3.Dot(Ship.forward, right) > 0.2f);
        Run("touch 640 700");
        Run("wait 0.5");
        Assert.True(Vector3.Dot(Ship.forward, up) > 0.2f);
        // Inverting the axis must reverse the same held touch, so the ship pitches away from its
        // up. up is read again because the ship has already turned.
        Singleton<Assets.UIOptions>.Instance.switchInvertedAxis();
        up = Ship.up;
        Run("wait 0.5");
        Assert.True(Vector3.Dot(Ship.forward, up) < -0.2f);
        Run("untouch");

        // In turret mode the ship stays put and the touch turns the Player turret instead. The
        // next click restores flight, so the ship moves again within 0.1 s.
        Run("click MovementButton");
        Assert.Equal("Movement Mode", Text("MovementButtonLabel"));
        from = Ship.position;
        Run("touch 1100 360");
        Run("wait 0.5");
        Assert.Equal(from, Ship.position);
        Assert.True(Vector3.Dot(Player._this.transform.forward, Ship.right) > 0.2f);
        Run("untouch");
        Run("click MovementButton");
        Assert.Equal("Turret Mode", Text("MovementButtonLabel"));
        Run("wait 0.1");
        Assert.NotEqual(from, Ship.position);

        Run("click CameraButton");
        // The camera switch takes about two seconds. After it, the camera sits within one unit of
        // InternCameraPosition and the player's mesh is hidden.
        Run("wait 2.1");
        Assert.True(Player._this.isInternCamera);
        Assert.False(Player._this.GetComponent<MeshRenderer>().enabled);
        Assert.True(Vector3.Distance(Camera.main.transform.position, Program.Find("InternCameraPosition").transform.position) < 1);
        Run("click CameraButton");
        Assert.True(Player._this.GetComponent<MeshRenderer>().enabled);

        // Starting at a higher difficulty must raise both the ship's top speed and the field of
        // view.
        Singleton<StartMenu>.Instance.StartGame(5);
        Assert.True(ship.maxVelocity > speed && Camera.main.fieldOfView > view);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ShootingDestroysAsteroidsScoresExplodesShakesAndPushesSurvivors()
    {
        Launch();
        Play();
        GameObject rock = Rock(150);
        // Expected explosion size is the rock's world scale magnitude times 20; for example, a
        // scale of (1,1,1) has magnitude about 1.732, giving about 34.64.
        float size = rock.transform.lossyScale.magnitude * 20;
        Run("press FireButton");
        Assert.True(Until(() => !rock.activeSelf));
        Assert.True(Shaking);
        Run("wait 0.2");
        Run("release FireButton");
        Assert.Equal(1, Score.GetAsteroidsDestroyed());
        GameObject boom = Program.Find("Explosion(Clone)");
        Assert.NotNull(boom);
        Assert.Equal(size, boom.GetComponent<Detonator>().size, 2);
        // The particle minimum size follows the explosion's own world scale magnitude.
        Assert.Equal(boom.transform.lossyScale.magnitude, boom.GetComponentInChildren<ParticleEmitter>().minSize, 3);
        Assert.True(Get<UISlider>("LaserEnergySlider").value < 1);
        // Laser energy drains while firing and must be full again half a second after release.
        Run("wait 0.5");
        Assert.Equal(1f, Get<UISlider>("LaserEnergySlider").value);

        rock = Rock(150);
        Destructible life = rock.GetComponent<Destructible>();
        // Raising health to 100 keeps this rock alive. One shot then costs exactly 1 health,
        // pushes the rock along the ship's aim at more than 3 units, and leaves the destroyed
        // count at 1.
        life.MaximumHealth = life.currentHealth = 100;
        Run("press FireButton");
        Run("release FireButton");
        Assert.Equal(99, life.currentHealth);
        Assert.True(Vector3.Dot(rock.GetComponent<AsteroidsMoveStreight>().mVelocity, Ship.forward) > 3);
        Assert.Equal(1, Score.GetAsteroidsDestroyed());
        Run("wait 0.5");

        // A hit-on-collide beam ends where it strikes, not at its full length.
        Get<LaserBeam>("Player").hitOnCollide = true;
        rock = Rock(150);
        Run("press FireButton");
        Run("release FireButton");
        // The beam object must be gone within 0.2 s. Pool rocks start at 3 health in the rule
        // tests, so health below 3 shows the short beam still struck.
        Assert.True(Until(() => Program.Find("Laser") == null, 0.2f));
        Assert.True(rock.GetComponent<Destructible>().currentHealth < 3);
        Get<LaserBeam>("Player").hitOnCollide = false;
        // With AutoShoot on, energy must drain without any press.
        Player._this.AutoShoot = true;
        Run("wait 0.3");
        Assert.True(Get<UISlider>("LaserEnergySlider").value < 1);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PhasesWarnPlayTheirMusicFollowByWeightAndFogTheNebula()
    {
        Launch();
        GameManagerPhase field = Get<GameManagerPhase>("AsteroidField"), nebula = Get<GameManagerPhase>("Nebula");
        // One-second phases and all-or-nothing weights force the order field, then nebula, then
        // field again.
        field.durationMin = field.durationMax = nebula.durationMin = nebula.durationMax = 1;
        field.probaToSpawn = 0;
        nebula.probaToSpawn = 1;
        Play();
        // Away from the target, so no landing ends the phases.
        Ship.rotation = Quaternion.LookRotation(-Game.planeteToReach.transform.position);
        Assert.Equal("Asteroid field !", Text("PhaseWarning"));
        Run("wait 3.1");
        Assert.Equal("AsteroidFieldMusic", Music);
        Assert.False(RenderSettings.fog);
        // The 3.1 s warning plus the 1 s phase ends the field; the nebula then takes over and
        // turns fog on.
        Run("wait 1");
        Assert.Same(nebula, Game.currentSpawner);
        Assert.True(RenderSettings.fog);
        Assert.Equal("Nebula ahead !", Text("PhaseWarning"));
        // Swapping the weights during the nebula makes the next pick the field again, which turns
        // fog off.
        field.probaToSpawn = 1;
        nebula.probaToSpawn = 0;
        Run("wait 3.1");
        Assert.Equal("NebulaMusic", Music);
        Run("wait 1");
        Assert.Same(field, Game.currentSpawner);
        Assert.False(RenderSettings.fog);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AsteroidsHurtTheShipAndDeathAsksANameForTheLeaderboard()
    {
        Launch();
        Play();
        Run("wait 1");
        // The nearer rock reaches the ship, and its collisionDamage sets the expected loss: 10
        // damage, for example, leaves 90 health and a slider value of 0.9.
        int hit = Rock(20).GetComponent<Destructible>().collisionDamage;
        Assert.True(Until(() => Life.currentHealth < 100));
        Assert.Equal(100 - hit, Life.currentHealth);
        Assert.True(Shaking);
        // Exactly one vibrate call is logged for the hit.
        Assert.Equal(1, Logged("vibrate"));
        Run("wait 0.1");
        Assert.Equal(1 - hit / 100f, Get<UISlider>("HealthSlider").value, 3);
        // Damage of 100 kills the ship from any remaining health.
        Rock(20).GetComponent<Destructible>().collisionDamage = 100;
        Assert.True(Until(() => !Life.IsAlive));
        UILeaderboard board = Singleton<UILeaderboard>.Instance;
        Assert.True(Shown("UILeaderboard"));
        Assert.True(Shown("NameInput"));
        // The new score ranks sixth, so row 5's name label hides and the name input takes its
        // vertical place.
        Assert.False(board.names[5].gameObject.activeSelf);
        Assert.Equal(board.names[5].transform.localPosition.y, board.input.transform.localPosition.y, 3);
        Run("type NameInput Bob");
        Run("click LeaderboardBackButton");
        // The typed name is stored under the key of the row it took.
        Assert.Equal("Bob", PlayerPrefs.GetString("name5"));
        Assert.True(Shown("UIStartMenu"));
        Assert.Equal("MenuMusic", Music);
        Restart();
        Run("click LeaderboardButton");
        board = Singleton<UILeaderboard>.Instance;
        Assert.Equal("Bob", board.names[5].text);
        Run("click LeaderboardBackButton");
        Play();
        Run("wait 1");
        Rock(20).GetComponent<Destructible>().collisionDamage = 100;
        Assert.True(Until(() => !Life.IsAlive));
        Assert.True(Shown("NameInput"));
        // A second death offers the stored name as the input's default, and both games enter the
        // board under that name.
        Assert.Equal("Bob", board.input.value);
        Run("click LeaderboardBackButton");
        Assert.Equal(2, Singleton<ScoreManager>.Instance.GetLeaderboard().Count(s => s.mName == "Bob"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LandingSucceedsThenContinuesToTheNextPlanetAndGalaxy()
    {
        Launch();
        Play();
        Run("wait 2");
        Land();
        Assert.Equal("Succeed !", Text("Title"));
        // Two seconds of flight show as a fly time of 2, and the first landing reads 1 of 8
        // planets in galaxy 0.
        Assert.Equal("2", Text("ThisFlyTime"));
        Assert.Equal("1/8 (G-0)", Text("ReachedPlanets"));
        Assert.True(int.Parse(Text("Score")) >= 200);
        // Moving to the next planet heals 30, so 50 becomes 80 (a rule test shows 90 capping at
        // 100). An interstitial ad is logged once.
        Life.currentHealth = 50;
        Run("click NextButton");
        Assert.Equal("Planet2", Game.planeteToReach.name);
        Assert.Equal(80, Life.currentHealth);
        Assert.Equal(1, Logged("Interstitial ad shown"));
        Assert.True(Shown("UIFlyingShip"));
        Land();
        // The two Land calls plus Landed(6) make the galaxy's eight planets. Next then moves to
        // galaxy 1, Planet1 and Skybox2, and saves AchievementGalaxy as 1.
        Landed(6);
        Run("click NextButton");
        Assert.Equal(1, Game.CurrentGalaxyCount);
        Assert.Equal("Planet1", Game.planeteToReach.name);
        Assert.Equal("Skybox2", RenderSettings.skybox.name);
        Assert.Equal(1, PlayerPrefs.GetInt("AchievementGalaxy"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PauseFreezesUnpauseResumesAndForfeitAsksFirst()
    {
        Launch();
        Play();
        Run("click PauseButton");
        Assert.Equal("Pause", Text("Title"));
        Assert.Equal("Unpause", Text("NextButtonLabel"));
        // Pause sets timeScale to 0 and stops the music, so the ship holds still; Unpause restores
        // both.
        Assert.Equal(0f, Time.timeScale);
        Assert.False(AudioManager._this.music.isPlaying);
        Vector3 at = Ship.position;
        Run("wait 0.5");
        Assert.Equal(at, Ship.position);
        Run("click NextButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(AudioManager._this.music.isPlaying);
        Assert.True(Shown("PauseButton"));
        Run("click PauseButton");
        // Forfeit asks for confirmation. Yes returns to the menu at normal time scale, without a
        // game over screen.
        Run("click ForfeitButton");
        Assert.Equal("Are you sure ?", Text("Question"));
        Run("click YesButton");
        Assert.True(Shown("UIStartMenu"));
        Assert.False(Shown("UIGameOver"));
        Assert.Equal("MenuMusic", Music);
        Assert.Equal(1f, Time.timeScale);
        at = Ship.position;
        // A full minute later, the abandoned ship has not moved and no game over appears.
        Run("wait 60");
        Assert.Equal(at, Ship.position);
        Assert.False(Shown("UIGameOver"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void OptionsSwitchTheirSettingsAndKeepThemAcrossRuns()
    {
        string[] buttons = { "MusicButton", "SoundsButton", "InvertAxisButton", "VibrationButton", "AutoShootButton" };
        Launch();
        Run("click OkButton");
        Run("click OptionsButton");
        Assert.True(Shown("UIOptionsPanel"));
        Assert.False(Shown("UIStartMenu"));
        // These are the default label states of the five switch buttons, in the order of the
        // buttons array.
        Assert.Equal(new[] { "On", "On", "Off", "Activated", "Deactivated" }, buttons.Select(b => Text(b + "Label")));
        // Without --gyroscope, the gyro and VR buttons only say the phone can't, and clicking VR
        // leaves that text unchanged.
        Assert.Equal("Your phone can't", Text("GyroButtonLabel"));
        Run("click VRButton");
        Assert.Equal("Your phone can't", Text("VRButtonLabel"));
        foreach (string b in buttons) Run("click " + b);
        string[] switched = { "Off", "Off", "On", "Deactivated", "Activated" };
        Assert.Equal(switched, buttons.Select(b => Text(b + "Label")));
        Assert.True(AudioManager._this.music.mute && AudioManager._this.sounds.mute);
        Assert.True(SpaceController.inversVerticalAxe);
        Assert.False(Player._this.isVibration);
        Run("click OptionsBackButton");
        Assert.True(Shown("UIStartMenu"));
        // The switched settings must survive a restart. --gyroscope now allows gyro control, and
        // NoButton declines VR.
        Restart("--gyroscope");
        Run("click NoButton");
        Run("click OptionsButton");
        Assert.Equal(switched, buttons.Select(b => Text(b + "Label")));
        Assert.True(AudioManager._this.music.mute);
        Assert.Equal("Deactivated", Text("GyroButtonLabel"));
        Run("click GyroButton");
        Assert.Equal("Activated", Text("GyroButtonLabel"));
        Run("click OptionsBackButton");
        Run("click ContinueButton");
        GazeTurnsTheShipToTheTarget();
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LeaderboardShowsTenSeededRowsKeptAcrossRuns()
    {
        Launch();
        Run("click OkButton");
        Run("click LeaderboardButton");
        UILeaderboard board = Singleton<UILeaderboard>.Instance;
        // The board holds ten stored rows numbered 1 to 10, with 30870 as the top score.
        Assert.Equal(Enumerable.Range(1, 10).Select(i => i.ToString()), board.number.Select(l => l.text));
        Assert.Equal("Matador", board.names[0].text);
        Assert.Equal("30870", board.scores[0].text);
        Assert.False(Shown("NameInput"));
        Run("click LeaderboardBackButton");
        Assert.True(Shown("UIStartMenu"));
        // A 5000-point game lands fourth, ahead of the former fourth row, and is still there after
        // a restart.
        ScoreManager.OneGameScore mine = new ScoreManager.OneGameScore { mName = "Zed" };
        mine.mHistorique.Add(new ScoreManager.OnePhaseScore { asteroidsDestroyed = 5000 });
        Singleton<ScoreManager>.Instance.registerScore(mine);
        Restart();
        Run("click LeaderboardButton");
        board = Singleton<UILeaderboard>.Instance;
        Assert.Equal(new[] { "Matador", "Pilot One", "Orion", "Zed", "QRS" }, board.names.Take(5).Select(l => l.text));
        Assert.Equal("5000", board.scores[3].text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ShareOpensTheSharerOncePerPress()
    {
        Launch();
        Run("click LeaderboardButton");
        Run("press ShareButton");
        Run("release ShareButton");
        // One press and release must log the share URL exactly once.
        Assert.Equal(1, Logged("OpenURL https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void CreditsCycleTheCreditMusic()
    {
        Launch();
        string[] played = new string[4];
        for (int i = 0; i < 4; i++)
        {
            Run("click CreditsButton");
            played[i] = Music;
        }
        // Each click moves to the next of three credit tracks, starting with the second and
        // wrapping from 3 back to 1.
        Assert.Equal(new[] { "Credits2", "Credits3", "Credits1", "Credits2" }, played);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void VrModeSwitchesCamerasClicksByGazeHides2DAndRecenters()
    {
        Launch("--gyroscope");
        Assert.Equal("Activate VR Mode ?", Text("Question"));
        Assert.Equal("VR Mode", Text("YesButtonLabel"));
        Run("click YesButton");
        // Accepting VR swaps the 2D UI camera for left and right eye cameras and turns on head
        // tracking.
        Assert.False(Get<UICamera>("UICamera2D").enabled);
        Assert.True(Get<UICamera>("UICameraLeft").enabled && Get<UICamera>("UICameraRight").enabled);
        Assert.True(Get<CardboardHead>("Main Camera").trackRotation);
        Assert.True(Cardboard.SDK.VRModeEnabled);
        // Holding gaze on a button for 2.1 s clicks it. The head rotation drifts from identity
        // meanwhile, and starting play recentres it.
        Run("gaze OptionsButton");
        Run("wait 2.1");
        Assert.True(Shown("UIOptionsPanel"));
        Assert.NotEqual(0f, Quaternion.Angle(Quaternion.identity, Cardboard.SDK.HeadRotation));
        Run("click OptionsBackButton");
        Run("click ContinueButton");
        Run("wait 0.1");
        Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, Cardboard.SDK.HeadRotation));
        Assert.True(Shown("PauseButton"));
        // The fire button stays hidden in VR.
        Assert.False(Shown("FireButton"));

        // With --oculus, no question is asked and 3D mode cannot be switched off.
        Restart("--oculus");
        Assert.False(Shown("YesNoPanel"));
        Singleton<CameraManagerVR>.Instance.Is3DMode = false;
        Assert.True(Singleton<CameraManagerVR>.Instance.Is3DMode);
        Run("click ContinueButton");
        Run("wait 0.1");
        Assert.False(Shown("FireButton"));
        GazeTurnsTheShipToTheTarget();
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HudPointsAtTheTargetWarnsNearPlanetsAndSceneryMoves()
    {
        Launch();
        LineRenderer orbit = Get<LineRenderer>("Moon");
        Assert.Equal(100, orbit.positions.Length);
        // The orbit has 100 points, with the last repeating the first, so the 99 distinct points
        // must average to the Sun's centre.
        Assert.Equal(orbit.positions[0], orbit.positions[99]);
        Vector3 centre = Vector3.zero;
        for (int i = 0; i < 99; i++) centre += orbit.positions[i] / 99;
        Assert.True(Vector3.Distance(centre, Program.Find("Sun").transform.position) < 0.1f);
        Play();
        Transform target = Game.planeteToReach.transform;
        // Facing away from the target shows the arrow, and the selection marker sits on the
        // target; facing the target hides the arrow.
        Ship.rotation = Quaternion.LookRotation(Ship.position - target.position);
        Run("wait 2.5");
        Assert.True(Shown("Arrow"));
        Assert.Equal(target.position, Program.Find("SelectionMarker").transform.position);
        Ship.LookAt(target);
        Run("wait 1.5");
        Assert.False(Shown("Arrow"));

        Vector3 back = Ship.position;
        // Standing at Planet3 shows the near-planet warning within one 0.04 s step, and the
        // warning hides once the ship is moved back.
        Ship.position = Program.Find("Planet3").transform.position;
        Run("wait 0.04");
        Assert.True(Shown("PlanetWarning"));
        Ship.position = back;
        Run("wait 0.04");
        Assert.False(Shown("PlanetWarning"));

        // After myStart(0), the name input cursor's alpha over 80 frames must take both values 0
        // and 1 and nothing else.
        Singleton<UILeaderboard>.Instance.myStart(0);
        UILabel cursor = Get<UILabel>("NameInputLabel");
        var seen = new System.Collections.Generic.HashSet<float>();
        for (int i = 0; i < 80; i++)
        {
            Engine.Frame();
            seen.Add(cursor.color.a);
        }
        Assert.Equal(new[] { 0f, 1f }, seen.OrderBy(a => a));
        Assert.Empty(Engine.Errors);
    }
}
