/*
 * Records the current run as a list of phases, each holding fly time, destroyed asteroids and
 * whether a landing happened. It turns that list into a score in which later phases weigh more. In
 * Start, a leaderboard is loaded from PlayerPrefs, or seeded with ten entries when nothing is
 * saved; new runs are inserted by score and saved back as plain totals. The count of landed phases
 * also drives getDifficultyFactor, which spawning uses for scaling. resetCurrentGameScore or
 * startNextPhase must add a phase before the per-phase updates run, because those updates all
 * write to the last phase.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


/// <summary> 
/// Manage the game score
/// Implemente des fonctions pour incrémenter le score, connaître le score actuel et le temps de vol
/// Se charge de sauvegarder le classement des meilleurs scores avec leur nom
/// </summary>
public class ScoreManager : Singleton<ScoreManager>
{
    /// <summary>
    /// One phase of a run; every field starts at false or zero.
    /// </summary>
    public class OnePhaseScore
    {
        public bool landed    ;
        public float flyTime        ;
        public int   asteroidsDestroyed ;
    }
    public class OneGameScore
    {
        public string mName = "NoName";
        public List<OnePhaseScore> mHistorique = new List<OnePhaseScore>();

        public int GetScore()
        {
            float score = 0;

            // Each phase is weighted by phase+1. Example: phase 0 with 10 asteroids, 20.5 s and a
            // landing gives 130.5, and phase 1 with 5 asteroids and 10 s gives 30; the total of
            // 160.5 is truncated to 160.
            for (int phase = 0; phase < mHistorique.Count; phase++)
            {
                 score += mHistorique[phase].asteroidsDestroyed * (phase + 1);
                 score += mHistorique[phase].flyTime * (phase + 1)           ;
                 if (mHistorique[phase].landed)
                 {
                     score += (phase + 1) * 100;
                 }
            }

            return (int) score;
       }

        public int GetTotalFlyTime()
        {
            float score = 0;
            foreach (OnePhaseScore p in mHistorique)
            {
                score += p.flyTime;
            }

            // Fractions are dropped only after summing.
            return (int)score;
        }

        public int GetNumberPlanetLanded()
        {
            int score = 0;
            foreach (OnePhaseScore p in mHistorique)
            {
                if (p.landed)
                {
                    score++;
                }
            }

            return score;
        }

        /// <summary>
        /// This method and the Update methods below use the last phase, so they throw on an empty
        /// history.
        /// </summary>
        public float GetCurrentFlyTime()
        {
            return mHistorique[mHistorique.Count - 1].flyTime;
        }

        public int GetAsteroidsDestroyed()
        {
            int score = 0;
            foreach (OnePhaseScore p in mHistorique)
            {
                score += p.asteroidsDestroyed;
            }
            return score;
        }

        public void UpdateCurrentFlyTime(float toAdd)
        {
            mHistorique[mHistorique.Count-1].flyTime += toAdd;
        }

        public void UpdateLand()
        {
            mHistorique[mHistorique.Count-1].landed = true;
        }

        /// <summary>
        /// Each call adds exactly one to the last phase, whatever asteroid is passed in.
        /// </summary>
        public void UpdateAsteroidDestroyed(Destructible asteroid)
        {
            mHistorique[mHistorique.Count-1].asteroidsDestroyed ++;
        }
    }

    /// <summary>
    /// Ordered best first; registerScore keeps its length fixed.
    /// </summary>
    private readonly List<OneGameScore> _leaderboard = new List<OneGameScore>();
    /// <summary>
    /// Starts with no phase; resetCurrentGameScore gives it its first one.
    /// </summary>
    OneGameScore _currentGameScore = new OneGameScore();
    public AnimationCurve _difficultyCurveSpawn;
    /// <summary>
    /// Receives sample keys in getDifficultyFactor; it plays no part in the returned value.
    /// </summary>
    [SerializeField] private AnimationCurve _difficultyCurveShowSpawn;

    [SerializeField] private float _maxGalaxyForDifficulty = 10;

    public List<OneGameScore> GetLeaderboard()
 {
        return _leaderboard;
    }

    public OneGameScore GetCurrentGameScore()
    {
        return _currentGameScore;
    }

    public void ReadyGalaxy(int galaxynumber)
    {
        // Marks every planet of the skipped galaxies as landed; for example, galaxy 2 with 4
        // planets adds 8 landed phases, which raise both the difficulty and the landing bonus.
        for (int i = 0; i < galaxynumber * Singleton<GameManager>.Instance.allPlanetsToReach.Count(); i++)
        {
            OnePhaseScore s = new OnePhaseScore {landed = true};
            _currentGameScore.mHistorique.Add(s);
        }
    }

    void Start()
    {
        // Saved data is detected through the key of the first rank; without it the default table
        // is built.
        if (PlayerPrefs.HasKey("score0"))
        {
            Debug.Log("load");
            loadScores();
        }
        else
        {
            Debug.Log("init");
            RAZ();
        }
    }

    void Update()
    {
        if (Assets.ResourcesPerso.Scripts.UI.UIGameOver.Instance.currentState == Assets.ResourcesPerso.Scripts.UI.UIGameOver.State.GameIsRunning)
        {
            // Fly time only grows while the game-over screen reports the game as running.
            ScoreManager.Instance.GetCurrentGameScore().UpdateCurrentFlyTime(Time.deltaTime);
        }
       
        
    }

    private void RAZ()
    {
        _leaderboard.Clear();
        OneGameScore newScore = new OneGameScore {mName = "Matador"};
        // Seed entries hold their score as destroyed asteroids in a single phase, which GetScore
        // returns unchanged.
        OnePhaseScore s = new OnePhaseScore {asteroidsDestroyed = 30870};
        newScore.mHistorique.Add(s);
        _leaderboard.Add(newScore);
        newScore = new OneGameScore { mName = "Pilot One" };
        s = new OnePhaseScore { asteroidsDestroyed = 25980 };
        newScore.mHistorique.Add(s);
        _leaderboard.Add(newScore);
        newScore = new OneGameScore { mName = "Orion" };
        s = new OnePhaseScore { asteroidsDestroyed = 8608 };
        newScore.mHistorique.Add(s);
        _leaderboard.Add(newScore);
        newScore = new OneGameScore { mName = "QRS" };
        s = new OnePhaseScore { asteroidsDestroyed = 4923 };
        newScore.mHistorique.Add(s);
        _leaderboard.Add(newScore);
        newScore = new OneGameScore { mName = "XYZ" };
        s = new OnePhaseScore { asteroidsDestroyed = 2203 };
        newScore.mHistorique.Add(s);
        _leaderboard.Add(newScore);
        // Entries 5 to 9 fill the table up to ten with zero scores.
        for (int i = 5; i < 10; i++)
        {
            newScore = new OneGameScore { mName = "AAA" };
            s = new OnePhaseScore { asteroidsDestroyed = 0 };
            newScore.mHistorique.Add(s);
            _leaderboard.Add(newScore);
        }
 }

    private void saveScores()
    {
        for (int i = 0; i < _leaderboard.Count; i++)
        {
            // Only each rank's total score and name are stored, not its phases.
            PlayerPrefs.SetInt("score" + i, _leaderboard[i].GetScore());
            PlayerPrefs.SetString("name" + i, _leaderboard[i].mName);
        }
    }

    private void loadScores()
    {
        _leaderboard.Clear();
        int cpt = 0;
        while(PlayerPrefs.HasKey("score" + cpt))
        {
            OneGameScore newScore = new OneGameScore();
            newScore.mHistorique.Add(new OnePhaseScore());
            // The saved total comes back as asteroids in one phase, and with no fly time and no
            // landing GetScore returns the same number. Keys are read from index 0 up to the first
            // missing one.
            newScore.mHistorique[0].asteroidsDestroyed = PlayerPrefs.GetInt("score" + cpt, 0);
            newScore.mName = PlayerPrefs.GetString("name" + cpt, "---");
            _leaderboard.Add(newScore);
            cpt++;
        }
        
    }

    public int registerScore(OneGameScore s)
    {
        int score = s.GetScore();
        for (int i = 0; i < _leaderboard.Count; i++)
        {
            // A new score goes before the first strictly lower entry, so ties rank below existing
            // scores, and the last entry drops out. Example: scores of 100, 50 and 0 plus a new 60
            // become 100, 60 and 50. Returns -1 when no entry is beaten, leaving the table and
            // saved data unchanged.
            if (_leaderboard[i].GetScore() < score)
            {
                _leaderboard.Insert(i, s);
                _leaderboard.RemoveAt(_leaderboard.Count - 1);
                saveScores();
                return i;
            }
        }


        return -1;
    }

    public void OverrideLeaderboard(int index, OneGameScore toOverride)
    {
        // Replaces one rank without re-sorting and saves immediately.
        _leaderboard[index] = toOverride;
        saveScores();
    }

    public void resetCurrentGameScore()
    {
        // A fresh run with one empty phase, ready for the per-phase updates.
        _currentGameScore = new OneGameScore();
        _currentGameScore.mHistorique.Add(new OnePhaseScore());
    }

    public void startNextPhase()
    {
        _currentGameScore.mHistorique.Add(new OnePhaseScore());
    }

    public float getDifficultyFactor()
    {
        // The progress ratio is landings divided by planets per galaxy times
        // _maxGalaxyForDifficulty; for example, 25 landings with 5 planets and a limit of 10 give
        // 0.5.
        float numberGalaxyDone = ScoreManager.Instance.GetCurrentGameScore().GetNumberPlanetLanded() / (Singleton<GameManager>.Instance.allPlanetsToReach.Length * _maxGalaxyForDifficulty);
        float res;
        // Below 1 the curve shapes the ratio; from 1 on the ratio is used directly, so 60 landings
        // give 1.2 and the factor keeps growing linearly.
        if (numberGalaxyDone < 1)
        {
            res = _difficultyCurveSpawn.Evaluate(numberGalaxyDone);
        }
        else
        {
            res = numberGalaxyDone;
        }

        // Walks every planet index up to the galaxy limit and adds a key at x whose value is the
        // spawn curve at x's fraction, times 5.
        int x = 0;
        for (int i = 0; i < _maxGalaxyForDifficulty; i++)
        {
            for (int j = 0; j < Singleton<GameManager>.Instance.allPlanetsToReach.Length; j++)
            {
                float percentPlanetLanded = x / (Singleton<GameManager>.Instance.allPlanetsToReach.Length * _maxGalaxyForDifficulty);
                _difficultyCurveShowSpawn.AddKey(x, _difficultyCurveSpawn.Evaluate(percentPlanetLanded) * 5);
                x++;
            }
        }

        // Both branches are scaled by 5, so a ratio of 1.2 returns 6.
        return res * 5;
    }

    private float operation(float percentPlanetLanded, int currentGalaxy)
    {
        // The curve value at the given fraction, reduced as the galaxy approaches
        // _maxGalaxyForDifficulty.
        return _difficultyCurveSpawn.Evaluate(percentPlanetLanded) * (1 - _difficultyCurveSpawn.Evaluate(currentGalaxy / _maxGalaxyForDifficulty));
    }

    private float factoriel(int numberGalaxyDone)
    {
        // Sums operation(1, g) for g from the given count down to 1; zero or negative input gives
        // 0.
        if (numberGalaxyDone > 0)
        {
            return operation(1, numberGalaxyDone) + factoriel(numberGalaxyDone - 1);
        }

        return 0;
    }
}
