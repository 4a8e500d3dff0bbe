/*
 * Drives the options screen. Each button calls a switch method, which flips a setting held by the
 * player, camera, audio or controller object and plays the menu beep; most of them then call
 * saveOptions. Update rewrites every status label each frame from those same objects, so the
 * labels follow the real state rather than being set by the switches. Only the inverted vertical
 * axis is written to PlayerPrefs, and Awake reads it back. StartUI and StopUI swap visibility
 * between this panel and whichever panel opened it.
 */
using UnityEngine;

namespace Assets
{
    public class UIOptions : Singleton<UIOptions>
    {
        public GameObject UIOptionsManager;
        public GameObject UIPrevious;
        public UILabel gyroscopicControlActive;
        public UILabel Camera3DActive;
        public UILabel musicActive;
        public UILabel soundsActive;
        public UILabel InvertVerticalAxisActive;
        public UILabel VibrationActive;
        public UILabel AutoShoot;

        void Awake()
        {
            loadOptions();
        }

        /// <summary>
        /// PlayerPrefs has no bool, so the flag is stored as 1 for inverted and 0 otherwise.
        /// Whichever switch calls this, only this one setting is written.
        /// </summary>
        private void saveOptions()
        {
            var inverseVerticalAxe = SpaceController.inversVerticalAxe ? 1 : 0;
            PlayerPrefs.SetInt("InverseVerticalAxe", inverseVerticalAxe);
        }

        private void loadOptions()
        {
            // Reads 0 when nothing was saved, so a fresh install starts with the axis not
            // inverted. Any stored value other than 1 also reads as not inverted.
            var inverseVerticalAxeSave = PlayerPrefs.GetInt("InverseVerticalAxe", 0);
            SpaceController.inversVerticalAxe = inverseVerticalAxeSave == 1 ? true : false;
        }

        /// <summary>
        /// Remembers the calling panel so StopUI can show it again. StopUI uses UIPrevious with no
        /// null check, so it needs StartUI or the inspector to have set it first.
        /// </summary>
        public void StartUI(GameObject uiPrevious)
        {
            AudioManager._this.PlaySound(AudioManager._this.bipMenu);
            UIPrevious = uiPrevious;
            UIPrevious.gameObject.SetActive(false);
            UIOptionsManager.gameObject.SetActive(true);
        }

        public void StopUI()
        {
            AudioManager._this.PlaySound(AudioManager._this.bipMenu);
            UIPrevious.gameObject.SetActive(true);
            UIOptionsManager.gameObject.SetActive(false);
        }

        public void switchGyroscopicControl()
        {
            Player._this.switchGyroMode();
            AudioManager._this.PlaySound(AudioManager._this.bipMenu);
            saveOptions();
        }

        //method to switch vibration state.
        public void switchVibration()
        {
            Player._this.switchVibration();
            AudioManager._this.PlaySound(AudioManager._this.bipMenu);
            saveOptions();
        }

        //method to switch auto shooting state.
        public void switchAutoShoot()
        {
            // Unlike the other switches, this toggle is not followed by saveOptions.
            Player._this.AutoShoot = !Player._this.AutoShoot;
            AudioManager._this.PlaySound(AudioManager._this.bipMenu);
        }

        public void switch3DCamera()
        {
            CameraManagerVR.Instance.Is3DMode = !CameraManagerVR.Instance.Is3DMode;
            AudioManager._this.PlaySound(AudioManager._this.bipMenu);
            saveOptions();
        }

        public void switchSounds()
        {
            AudioManager._this.SwitchMuteSounds();
            AudioManager._this.PlaySound(AudioManager._this.bipMenu);
            saveOptions();
        }

        public void switchMusic()
        {
            AudioManager._this.SwitchMuteMusic();
            AudioManager._this.PlaySound(AudioManager._this.bipMenu);
            saveOptions();
        }

        public void switchInvertedAxis()
        {
            SpaceController.inversVerticalAxe = !SpaceController.inversVerticalAxe;
            AudioManager._this.PlaySound(AudioManager._this.bipMenu);
            saveOptions();
        }

        /// <summary>
        /// Runs every frame, so the labels also pick up changes made outside these buttons.
        /// </summary>
        void Update()
        {
            // When the device cannot run 3D, the gyro and 3D labels both show the same message
            // whatever their state. The other labels below are still refreshed.
            if (!CameraManagerVR.Instance.Is3DWorking())
            {
                gyroscopicControlActive.text = "Your phone can't";
                Camera3DActive.text = "Your phone can't";
            }
            else
            {
                if (Player._this.IsGyroController)
                    gyroscopicControlActive.text = "Activated";
                else
                    gyroscopicControlActive.text = "Deactivated";
                if (CameraManagerVR.Instance.Is3DMode)
                    Camera3DActive.text = "Activated";
                else
                    Camera3DActive.text = "Deactivated";
            }

            if (SpaceController.inversVerticalAxe)
                InvertVerticalAxisActive.text = "On";
            else
                InvertVerticalAxisActive.text = "Off";

            if (Player._this.isVibration)
                VibrationActive.text = "Activated";
            else
                VibrationActive.text = "Deactivated";

            if (Player._this.AutoShoot)
                AutoShoot.text = "Activated";
            else
                AutoShoot.text = "Deactivated";

            if (AudioManager._this.SoundsOn)
                soundsActive.text = "On";
            else
                soundsActive.text = "Off";

            if (AudioManager._this.MusicOn)
                musicActive.text = "On";
            else
                musicActive.text = "Off";
        }
    }
}
