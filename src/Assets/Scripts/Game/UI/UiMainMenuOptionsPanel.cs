/*
 * Sound and music toggles for the main menu. Each switch updates the save's Disable flag and has
 * SoundManager check its states at once. The save is written to storage only when OK is clicked.
 */
namespace Assets.Scripts.Game.UI
{
    using UnityEngine;

    public class UiMainMenuOptionsPanel : UiView
    {
        public GameObject OkButton;

        public UiOptionItem SoundOption;

        public UiOptionItem MusicOption;

        public override void Initialize(GameManager gameManager, string viewName)
        {
            base.Initialize(gameManager, viewName);
            
            UIEventListener.Get(this.OkButton).onClick += this.OkButtonClicked;

            // The save stores disabled flags, so they are negated into the on state that the
            // option items show.
            this.SoundOption.Initialize("Sound", "On", "Off", !this.GameManager.PlayerProgressManager.CurrentSave.DisableSound);
            this.MusicOption.Initialize("Music", "On", "Off", !this.GameManager.PlayerProgressManager.CurrentSave.DisableMusic);

            // Handlers are attached after Initialize has set the starting state, and OnDestroy
            // detaches them.
            this.SoundOption.StateSwitch += this.SoundSwitched;
            this.MusicOption.StateSwitch += this.MusicSwitched;
        }

        private void SoundSwitched(bool isOn)
        {
            this.GameManager.PlayerProgressManager.CurrentSave.DisableSound = !isOn;
            this.GameManager.SoundManager.CheckStates();
        }

        private void MusicSwitched(bool isOn)
        {
            this.GameManager.PlayerProgressManager.CurrentSave.DisableMusic = !isOn;
            this.GameManager.SoundManager.CheckStates();
        }

        private void OkButtonClicked(GameObject go)
        {
            // Writing here persists both toggles together when OK is clicked.
            this.GameManager.PlayerProgressManager.SaveCurrentProgress();
            this.Hide();
        }

        private void OnDestroy()
        {
            this.SoundOption.StateSwitch -= this.SoundSwitched;
            this.MusicOption.StateSwitch -= this.MusicSwitched;
        }
    }
}
