/*
 * Rule-level tests that mostly call game managers directly rather than through scripted input.
 * They cover score weighting and ranking, phase choice by weight, planet and galaxy progression,
 * camera limits, gyro gating, gaze timing, destructible deaths and the object pool. Each test also
 * ends by checking that Engine.Errors is empty.
 */
using System.Linq;
using Assets.ResourcesPerso.Scripts.UI;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    /// <summary>
    /// Builds a one-phase game whose only score is the given asteroid count, with no name set.
    /// </summary>
    static ScoreManager.OneGameScore Of(int points)
    {
        ScoreManager.OneGameScore game = new ScoreManager.OneGameScore();
        game.mHistorique.Add(new ScoreManager.OnePhaseScore { asteroidsDestroyed = points });
        return game;
    }

    [Fact]
    public void ScoreManagerWeighsPhasesRanksLoadsAndScalesDifficulty()
    {
        ScoreManager.OneGameScore game = Of(10);
        game.mHistorique[0].flyTime = 20.5f;
        game.mHistorique[0].landed = true;
        game.mHistorique.Add(new ScoreManager.OnePhaseScore { asteroidsDestroyed = 5, flyTime = 10 });
        // Two phases, the first landed after 20.5 s, are expected to total 160 points.
        Assert.Equal(160, game.GetScore());

        Launch();
        ScoreManager scores = Singleton<ScoreManager>.Instance;
        // registerScore returns the row the score takes, or -1 when it misses the ten-row board:
        // 5000 takes row 3, 2203 takes row 6 and 0 takes none.
        Assert.Equal(3, scores.registerScore(Of(5000)));
        Assert.Equal(6, scores.registerScore(Of(2203)));
        Assert.Equal(-1, scores.registerScore(Of(0)));
        Assert.Equal(10, scores.GetLeaderboard().Count);
        Assert.Equal("XYZ", scores.GetLeaderboard()[5].mName);
        Assert.Equal(3, scores.GetLeaderboard().Count(s => s.mName == "AAA"));
        // Each row is saved under its own index, so row 3's score is stored in score3.
        Assert.Equal(5000, PlayerPrefs.GetInt("score3"));

        scores.resetCurrentGameScore();
        // Difficulty is the spawn curve times 5. Galaxy 0 reads the curve at 0 and galaxy 5 at
        // 0.5, while galaxy 15 gives exactly 10. ReadyGalaxy(5) also counts 5 galaxies of 8
        // planets as 40 landed.
        Assert.Equal(scores._difficultyCurveSpawn.Evaluate(0) * 5, scores.getDifficultyFactor(), 3);
        scores.ReadyGalaxy(5);
        Assert.Equal(40, Score.GetNumberPlanetLanded());
        Assert.Equal(scores._difficultyCurveSpawn.Evaluate(0.5f) * 5, scores.getDifficultyFactor(), 3);
        scores.ReadyGalaxy(15);
        Assert.Equal(10f, scores.getDifficultyFactor(), 3);

        // With score4 deleted, the reload stops at that row and keeps rows 0 to 3. Row 3 is the
        // 5000 game registered without a name, which reads back as NoName.
        PlayerPrefs.DeleteKey("score4");
        Restart();
        Assert.Equal(new[] { "Matador", "Pilot One", "Orion", "NoName" }, Singleton<ScoreManager>.Instance.GetLeaderboard().Select(s => s.mName));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GameManagerPicksPhasesByWeightCyclesPlanetsAndRegeneratesPerGalaxy()
    {
        Launch();
        GameManagerPhase field = Get<GameManagerPhase>("AsteroidField"), nebula = Get<GameManagerPhase>("Nebula");
        // The two phase weights must sum to 1, and the first pick is the field. Over 200 picks,
        // the field count must stay within 25 of its share, for example 140 for a weight of 0.7.
        Assert.Equal(1f, field.probaToSpawn + nebula.probaToSpawn, 4);
        Game.startNextPhase();
        Assert.Same(field, Game.currentSpawner);
        int fields = 0;
        for (int i = 0; i < 200; i++)
        {
            Game.startNextPhase();
            if (Game.currentSpawner == field) fields++;
        }
        Assert.InRange(fields, 200 * field.probaToSpawn - 25, 200 * field.probaToSpawn + 25);

        Play();
        int generated = Logged("Generate Galaxy");
        Life.currentHealth = 90;
        // The expected targets match a running total of landings of 1, 10 and 17, giving planet
        // (total mod 8) + 1 in galaxy total / 8. For example, 10 gives Planet3 in galaxy 1.
        Landed(1);
        Game.startNextPlanet();
        Assert.Equal("Planet2", Game.planeteToReach.name);
        Assert.Equal(100, Life.currentHealth);
        Assert.Equal(generated, Logged("Generate Galaxy"));
        Life.currentHealth = 50;
        // The next planet heals 30, up to 100: 90 became 100 and 50 becomes 80. A galaxy is
        // generated again only when the galaxy changes.
        Landed(9);
        Game.startNextPlanet();
        Assert.Equal("Planet3", Game.planeteToReach.name);
        Assert.Equal(80, Life.currentHealth);
        Assert.Equal(1, Game.CurrentGalaxyCount);
        Assert.Equal(generated + 1, Logged("Generate Galaxy"));
        Landed(7);
        Game.startNextPlanet();
        Assert.Equal(2, Game.CurrentGalaxyCount);
        Assert.Equal("Planet2", Game.planeteToReach.name);
        Assert.Equal(generated + 2, Logged("Generate Galaxy"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void CameraFieldOfViewStaysWithin50And110()
    {
        Launch();
        // Each pair is a requested field of view and the value the camera must show: 130 clamps to
        // 110, 10 clamps to 50, and 70 passes unchanged.
        foreach (float[] set in new[] { new[] { 130f, 110 }, new[] { 10f, 50 }, new[] { 70f, 70 } })
        {
            Singleton<CameraManager>.Instance.mCurrentFieldOfView = set[0];
            Assert.Equal(set[1], Camera.main.fieldOfView);
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GameOverCountsReachedPlanetsWithinTheGalaxy()
    {
        Launch();
        Play();
        int n = Game.allPlanetsToReach.Length;
        Run("click PauseButton");
        Assert.Equal("0/" + n + " (G-0)", Text("ReachedPlanets"));
        // A full galaxy of n landings reads n/n in galaxy 1, and 2 more landings read 2/n.
        Landed(n);
        Singleton<UIGameOver>.Instance.pause();
        Assert.Equal(n + "/" + n + " (G-1)", Text("ReachedPlanets"));
        Landed(2);
        Singleton<UIGameOver>.Instance.pause();
        Assert.Equal("2/" + n + " (G-1)", Text("ReachedPlanets"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GyroscopeGatesVrAndGyroControlWhichForcesAutoShoot()
    {
        Launch();
        // Without a gyroscope, VR mode can't be turned on or saved, and gyro control is refused.
        Singleton<CameraManagerVR>.Instance.Is3DMode = true;
        Assert.False(Singleton<CameraManagerVR>.Instance.Is3DMode);
        Assert.False(PlayerPrefs.HasKey("Is3DMode"));
        Player._this.switchGyroMode(true);
        Assert.False(Player._this.IsGyroController);

        Restart("--gyroscope");
        Run("click NoButton");
        SpaceController ship = Ship.GetComponent<SpaceController>();
        Assert.False(Player._this.AutoShoot);
        Player._this.switchGyroMode(true);
        // Gyro control forces AutoShoot on and stops touch rotation. Turning it off restores
        // rotation but leaves AutoShoot on.
        Assert.True(Player._this.AutoShoot);
        Assert.False(ship.doRotation);
        Player._this.switchGyroMode(false);
        Assert.True(Player._this.AutoShoot);
        Assert.True(ship.doRotation);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GazeCountdownRestartsOnANewButton()
    {
        Launch("--gyroscope");
        Run("click YesButton");
        Run("gaze OptionsButton");
        Run("wait 1.5");
        // Moving the gaze restarts the countdown: 1 s on Credits fills the ring about halfway, the
        // credits play only at 2.1 s, and Options never opens.
        Run("gaze CreditsButton");
        Run("wait 1");
        Assert.False(Shown("UIOptionsPanel"));
        Assert.Equal("MenuMusic", Music);
        Assert.InRange(Get<UnityEngine.UI.Image>("GazeRing").fillAmount, 0.4f, 0.6f);
        Run("wait 1.1");
        Assert.Equal("Credits2", Music);
        Assert.False(Shown("UIOptionsPanel"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DestructibleDiesThreeWaysTellsListenersAndRevives()
    {
        Launch();
        GameObject rock = Pool.pop(0);
        Destructible life = rock.GetComponent<Destructible>();
        life.deathEffect = Get<LaserBeam>("Player").explosionsEffect[0];
        System.Func<int> effects = () => Engine.Objects.Count(o => o.name == "Explosion(Clone)");
        // A pool rock starts at 3 health. 1 damage leaves 2 and returns false; 5 more kills it,
        // clamps health at 0, deactivates the rock and spawns one explosion. Any damage after
        // death returns false.
        Assert.False(life.getDamage(1));
        Assert.Equal(2, life.currentHealth);
        Assert.True(life.getDamage(5));
        Assert.Equal(0, life.currentHealth);
        Assert.False(life.IsAlive || rock.activeSelf);
        Assert.False(life.getDamage(1));
        Assert.Equal(1, effects());

        // Popping again returns the same object, revived at full health.
        Assert.Same(rock, Pool.pop(0));
        Assert.True(life.IsAlive);
        Assert.Equal(life.MaximumHealth, life.currentHealth);
        // The no-animation deaths add no explosion, and the one without a broadcast also leaves
        // the object active.
        life.goDeathNoAnimation();
        Assert.False(life.IsAlive || rock.activeSelf);
        Pool.pop(0);
        life.goDeathNoAnimationNoBroadcastListenner();
        Assert.False(life.IsAlive);
        Assert.True(rock.activeSelf);
        Assert.Equal(1, effects());
        life.goAlive();
        Assert.True(life.IsAlive);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PoolKeepsStagesOfInactiveCopiesAndCountsThoseOut()
    {
        Launch();
        PoolManagerBase pool = Pool;
        // Stage roots are numbered from 0 upward, and each is pre-filled with countPerStage
        // inactive copies.
        Assert.Equal(Enumerable.Range(0, pool.numberOfStages), pool.roots.Select(r => r.GetComponent<PoolManagerDebug>().etage));
        foreach (GameObject root in pool.roots)
        {
            Assert.Equal(pool.countPerStage, root.transform.childCount);
            for (int i = 0; i < root.transform.childCount; i++) Assert.False(root.transform.GetChild(i).gameObject.activeSelf);
        }
        GameObject one = pool.pop(1);
        Assert.True(one.activeSelf);
        Assert.Same(pool.roots[1].transform, one.transform.parent);
        Assert.Equal(1, pool.currentSpawned);
        // Popping past a stage's stock adds one new copy, and currentSpawned counts every active
        // copy.
        for (int i = 0; i < pool.countPerStage; i++) pool.pop(1);
        Assert.Equal(pool.countPerStage + 1, pool.roots[1].transform.childCount);
        Assert.Equal(pool.countPerStage + 1, pool.currentSpawned);
        // Pushing the same object twice counts it back only once and keeps it under its stage.
        pool.push(one);
        pool.push(one);
        Assert.False(one.activeSelf);
        Assert.Same(pool.roots[1].transform, one.transform.parent);
        Assert.Equal(pool.countPerStage, pool.currentSpawned);
        Assert.Empty(Engine.Errors);
    }
}
