/*
 * Sets up the in-race HUD: the base view, the options button, the level timer on this GameObject
 * and the opponent stat widgets.
 */
using Assets.Scripts.Game.Tools;

namespace Assets.Scripts.Game.UI
{
    using UnityEngine;

    public class GameHudPanel : UiView
    {
        public GameObject OptionsButton;

        public EnemyStatsUi EnemyStats;

        public override void Initialize(GameManager gameManager, string viewName)
        {
            base.Initialize(gameManager, viewName);

            UIEventListener.Get(this.OptionsButton).onClick += this.OptionsClicked;
            GetComponent<LevelStatsUi>().Init(gameManager);
            this.EnemyStats.Init(gameManager);
        }

        private void OptionsClicked(GameObject go)
        {
            // Opens the in-game options view without hiding the HUD; that panel's Resume only
            // hides itself.
            this.GameManager.DisplayManager.ShowView("IngameOptionsPanel");
        }
    }
}
