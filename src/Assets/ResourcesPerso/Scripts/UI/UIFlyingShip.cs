/*
 * Drives the in-flight HUD. Each physics step it copies laser energy, player health and the
 * current score into NGUI widgets. The direction arrows are shown and hidden together with the
 * HUD. Its buttons play a menu sound and then forward to the game-over screen's pause, the
 * player's camera switch or the movement-mode toggle.
 */
using UnityEngine;

namespace Assets.ResourcesPerso.Scripts.UI
{
    public class UIFlyingShip : Singleton<UIFlyingShip>
    {
        public GameObject UIFlyingShipNGUI;
        public UISlider SliderLaserEnergy;
        public WeaponsController WeaponController;
        public GameObject UIArrows;
        public UILabel MovementLabel;
        public UISlider HealthSlider;
        public UILabel ScoreLabel;

        private Destructible _playerDestructible;


        
        
        void Start()
        {
            // FixedUpdate reads this cached component on every step, so the player must carry a
            // Destructible before this Start runs.
            _playerDestructible = Player._this.GetComponent<Destructible>();
        }

        /// <summary>
        /// Hiding the HUD also hides the arrows, for example when the end or pause screen disables
        /// this object.
        /// </summary>
        void OnDisable()
        {
            UIArrows.SetActive(false);
        }

        void OnEnable()
        {
            UIArrows.SetActive(true);
        }

        void FixedUpdate()
        {
            // Laser Slider
            SliderLaserEnergy.value = WeaponController.laserPower / 100f;

            // The cast makes this a float division. Example: 30 / 120 gives 0.25 instead of the
            // integer result 0.
            float ratioHealth = (float)_playerDestructible.currentHealth / _playerDestructible.MaximumHealth;
            HealthSlider.value = ratioHealth;
            
            ScoreLabel.text = Singleton<ScoreManager>.Instance.GetCurrentGameScore().GetScore() + " pts";
        }

        public void askToChangeTurretModeUI(bool isTurretMode)
        {

        }
        #region Button

        public void PauseButton()
        {
            AudioManager._this.PlaySound(AudioManager._this.bipMenu, 1f);
            Singleton<UIGameOver>.Instance.pause();
        }

        public void ChangeCameraButton()
        {
            AudioManager._this.PlaySound(AudioManager._this.bipMenu, 1f);
            Player._this.switchCamera();
        }

        public void MovementButton()
        {
            AudioManager._this.PlaySound(AudioManager._this.bipMenu, 1f);
            // The mode is switched first, and then the label names the mode the next press will
            // switch to. While in turret mode it reads "Movement Mode".
            Player._this.switchMovementType();
            if (Player._this.isTurretMode)
            {
                MovementLabel.text = "Movement Mode";
            }
            else
            {
                MovementLabel.text = "Turret Mode";
            }
        }
        #endregion
    }
}
