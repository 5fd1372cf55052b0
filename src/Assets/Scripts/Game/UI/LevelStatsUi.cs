/*
 * Shows the elapsed level time from GameLevelManager as minutes and seconds, refreshed every frame
 * once Init has run.
 */
namespace Assets.Scripts.Game.UI
{
    using UnityEngine;

    public class LevelStatsUi : MonoBehaviour
    {
        public UILabel LevelTimeLabel;

        private GameManager _gameManager;
        private bool _initialized;

        public void Init(GameManager gameManager)
        {
            this._gameManager = gameManager;
            this._initialized = true;
        }

        private void Update()
        {
            if (this._initialized)
            {
                this.LevelTimeLabel.text = this.GetFormattedTime(this._gameManager.GameLevelManager.LevelTime);
            }
        }

        private string GetFormattedTime(float timeUnf)
        {
            // Takes the whole seconds within the current minute. The remainder divided by 60 is
            // whole minutes plus a fraction under 1/60, which the "0" format rounds away. Example:
            // 125.7 gives seconds 5 and the text "2 : 05".
            float seconds = Mathf.Floor(timeUnf % 60);
            return ((timeUnf - seconds) / 60).ToString("0") + " : " + ((seconds < 10) ? "0" : string.Empty) + seconds.ToString("0");
        }
    }
}
