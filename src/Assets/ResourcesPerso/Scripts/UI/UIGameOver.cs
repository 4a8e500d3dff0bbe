/*
 * Runs the end-of-level, game-over and pause screen as a small state machine. win, lose and pause
 * each set currentState, stop or freeze play, and fill the labels through UpdateScoresView.
 * startNextPhase, the screen's button, then acts on that state to continue to the next planet,
 * return to the start menu or resume. Pausing sets Time.timeScale to 0, and only unpause sets it
 * back to 1.
 */
using UnityEngine;

namespace Assets.ResourcesPerso.Scripts.UI
{
    public class UIGameOver : Singleton<UIGameOver>
    {
        /// <summary>
        /// Other means no screen is in use. It is the starting value and is also set by LoseAction.
        /// </summary>
        public enum State
        {
            GameIsRunning = 0,
            Win = 1,
            Lose = 2,
            Pause = 3,
            Other = 4
        }

        #region Public attributs

        // NGUI
        public UILabel ReachedPlanetScore;
        public UILabel ThisFlyTimeScore;
        public UILabel TotalFlyTimeScore;
        public UILabel AsteroidsDestroyedScore;
        public UILabel ScoreScore;
        public UILabel nextButton;
        public UILabel title;
        public UILabel tips;
        public string[] tipsToDisplay;

        public AudioClip musicWin;
        public AudioClip musicLose;

        public CameraAround deadCamera;

        #endregion

        #region Private Members

        // Current state of the menu. Is the Game running ? Have the player landed ? Exploded ?
        public State currentState = State.Other;
        #endregion

        #region Interface functions

        void OnApplicationPause()
        {
            // Only a running game is switched to the pause screen. A win, a loss or an existing
            // pause is left as it is.
            if (currentState == State.GameIsRunning)
                pause();
        }

        /// <summary>
        /// Start runs only while the object is active. The screen therefore hides itself here, and
        /// win, lose or pause turn it back on through UpdateScoresView.
        /// </summary>
        void Start()
        {
            // At start, the menu is disabled, to allow player flying
            gameObject.SetActive(false);

            // Desactivate deadCemora
            deadCamera.enabled = false;

        }
        #endregion

        #region Efect Event
        public void objetGetVulnerable(GameObject theGameObject)
        {
        }
        public void objectTakeDamage(GameObject theGameObject)
        {

        }
        #endregion


        #region Functions updating UI

        public void win()
        {
            // Change the camera to a cinematic camera who'll show the planet the player landed on
            Singleton<ScoreManager>.Instance.GetCurrentGameScore().UpdateLand();

            // The state must be Win before UpdateScoresView runs, because that method shows this
            // screen for any state other than Lose.
            currentState = State.Win;

            Singleton<GameManager>.Instance.currentSpawner.MyStop();

            // The camera sits at the planet's centre plus 0.7 of its world scale on each axis,
            // which puts it outside a unit-sized planet model scaled by lossyScale.
            deadCamera.transform.position = Singleton<GameManager>.Instance.planeteToReach.transform.position + Singleton<GameManager>.Instance.planeteToReach.transform.lossyScale * 0.7f;
            deadCamera.SetTarget(Singleton<GameManager>.Instance.planeteToReach);
            deadCamera.enabled = true;

            // This disables the player's grandparent object, and with it everything under it.
            Player._this.transform.parent.parent.gameObject.SetActive(false);


            AudioManager._this.PlayMusic(musicWin, false, 1f, true);
            PrintText.isActive = false;
            UpdateScoresView();
            title.text = "Succeed !";
            nextButton.text = "Continue";
                

            ReachedPlanetScore.GetComponent<Animation>().Play();

            Singleton<CameraManager>.Instance.changeCameraState(CameraManager.CameraType.stackToTarget, deadCamera.gameObject, true,true);
            
        }

        // Call this to fill with losing values
        public void lose()
        {
            // Setting Lose first makes UpdateScoresView activate the leaderboard instead of this
            // screen.
            currentState = State.Lose;
            
            Singleton<GameManager>.Instance.currentSpawner.MyStop();

            // Change camera
            deadCamera.transform.position = Player._this.transform.position + new Vector3(10, 10, 10);
            deadCamera.SetTarget(Player._this.gameObject);
            deadCamera.enabled = true;
            
            {
                AudioManager._this.PlayMusic(musicLose, false, 1f, true);
                PrintText.isActive = false;
                UpdateScoresView();
                title.text = "Game over";
                nextButton.text = "Try Again";
            }
                Singleton<CameraManager>.Instance.changeCameraState(CameraManager.CameraType.stackToTarget, deadCamera.gameObject, true, true);
            // registerScore returns a rank, which is passed to the leaderboard so it can open on
            // that entry.
            int rank = Singleton<ScoreManager>.Instance.registerScore(Singleton<ScoreManager>.Instance.GetCurrentGameScore());
            Singleton<UILeaderboard>.Instance.myStart(rank);
        }

        // Call this to fill with pausing values
        public void pause()
        {
            currentState = State.Pause;
            PrintText.isActive = false;
            UpdateScoresView();
            title.text = "Pause";
            nextButton.text = "Unpause";
            AudioManager._this.PauseMusic();
            // A time scale of 0 freezes scaled time. The gaze countdown still advances because it
            // uses unscaled time.
            Time.timeScale = 0;
        }


        private void UpdateScoresView()
        {
            // A loss shows the leaderboard, while win and pause show this screen. The HUD is
            // hidden in every case.
            if (currentState == State.Lose)
            {
                Singleton<UILeaderboard>.Instance.gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(true);
            }
            Singleton<UIFlyingShip>.Instance.gameObject.SetActive(false);

            // This converts the total landings into a position within the current galaxy. Example
            // with 5 planets: 7 landings gives 7 % 5 = 2, shown as "2/5". Exactly 5 gives 0, which
            // is shown as "5/5". No landings stays 0.
            int ReachedPlanet = Singleton<ScoreManager>.Instance.GetCurrentGameScore().GetNumberPlanetLanded() % Singleton<GameManager>.Instance.allPlanetsToReach.Length;
            if (Singleton<ScoreManager>.Instance.GetCurrentGameScore().GetNumberPlanetLanded() == 0)
            {
                ReachedPlanet = 0;
            }
            else if (ReachedPlanet == 0)
            {
                ReachedPlanet = Singleton<GameManager>.Instance.allPlanetsToReach.Length;
            }

            ReachedPlanetScore.text = ReachedPlanet + "/" + Singleton<GameManager>.Instance.allPlanetsToReach.Length + " (G-" + Singleton<GameManager>.Instance.CurrentGalaxyCount + ")";
            ThisFlyTimeScore.text = "" + Mathf.Round(Singleton<ScoreManager>.Instance.GetCurrentGameScore().GetCurrentFlyTime());
            TotalFlyTimeScore.text = "" + Mathf.Round(Singleton<ScoreManager>.Instance.GetCurrentGameScore().GetTotalFlyTime());
            AsteroidsDestroyedScore.text = "" + Singleton<ScoreManager>.Instance.GetCurrentGameScore().GetAsteroidsDestroyed();
            ScoreScore.text = "" + Mathf.Round(Singleton<ScoreManager>.Instance.GetCurrentGameScore().GetScore());

            // The integer Random.Range excludes its upper bound, so any index from 0 to Length − 1
            // can be chosen.
            tips.text = tipsToDisplay[Random.Range(0, tipsToDisplay.Length)];
        }

        // Call this to quit pausing, unfilling menu, etc
        private void unpause()
        {
            // This undoes pause by resuming the music, setting time back to normal speed and
            // re-enabling PrintText.
            AudioManager._this.UnpauseMusic();
            Time.timeScale = 1;
            PrintText.isActive = true;
        }
        #endregion

        #region Button Action
        // Button action
        public void startNextPhase()
        {
            AudioManager._this.PlaySound(AudioManager._this.bipMenu, 1f);
            // The screen is hidden before the switch, so every state leaves the menu closed.
            gameObject.SetActive(false);
            // Win continues to the next planet, Lose goes back to the start menu, and Pause
            // resumes. For GameIsRunning and Other the switch does nothing.
            switch (currentState)
            {
                case State.Win:
                    Singleton<GameManager>.Instance.startNextPlanet();
                    Singleton<UIFlyingShip>.Instance.gameObject.SetActive(true);
                    Singleton<AdvertManager>.Instance.ShowInterstitials();
                    break;
                case State.Lose:
                    LoseAction();
                    Singleton<AdvertManager>.Instance.ShowInterstitials();
                    break;
                case State.Pause:
                    unpause();
                    Singleton<UIFlyingShip>.Instance.gameObject.SetActive(true);
                    break;
            }

            PrintText.isActive = true;
            // The cinematic camera is turned off in every case, after the switch has run.
            deadCamera.enabled = false;
            // A win or an unpause goes back to the running state; a loss keeps the state LoseAction set.
            if (currentState != State.Other) currentState = State.GameIsRunning;
            
        }

        /// <summary>
        /// Ends the run without a loss screen. It sets Other, hides this screen and reinitialises
        /// the start menu. It is used by the Lose branch and by the forfeit confirmation.
        /// </summary>
        public void LoseAction()
        {
            currentState = State.Other;
            gameObject.SetActive(false);
            Singleton<StartMenu>.Instance.Init();
        }

        public void OnForfeitButtonPress()
        {
            AudioManager._this.PlaySound(AudioManager._this.bipMenu, 1f);
            // Only the Yes answer has a callback, which runs LoseAction. No gives null, so it does
            // nothing beyond closing the dialog.
            Singleton<UIYesNo>.Instance.Activate(LoseAction, null, "Are you sure ?", true, true, "Yes", "No", "Ok");
        }
        #endregion
    }
}
