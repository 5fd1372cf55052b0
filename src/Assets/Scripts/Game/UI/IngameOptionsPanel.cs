/*
 * Pause menu during a race: Resume closes this panel, and Exit leaves the race for the main menu.
 */
namespace Assets.Scripts.Game.UI
{
    using UnityEngine;

    public class IngameOptionsPanel : UiView
    {
        public GameObject ResumeButton;

        public GameObject ExitButton;

        public override void Initialize(GameManager gameManager, string viewName)
        {
            base.Initialize(gameManager, viewName);
            UIEventListener.Get(this.ResumeButton).onClick += this.ResumeClicked;
            UIEventListener.Get(this.ExitButton).onClick += this.ExitClicked;
        }

        private void ResumeClicked(GameObject go)
        {
            this.Hide();
        }

        private void ExitClicked(GameObject go)
        {
            // Closes the HUD and shows the loading screen before the main menu loads. Passing null
            // sends no reward values, unlike the results panel's exit.
            this.GameManager.DisplayManager.CloseView("GameHudPanel");
            this.GameManager.LoadingScreen.SetActive(true);
            this.GameManager.LoadMainMenu(null);
            this.Hide();
        }

    }
}
