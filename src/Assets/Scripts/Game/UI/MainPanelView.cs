/*
 * Runs the main menu. Each button either opens another view through DisplayManager or quits the
 * application. The money label is filled at Initialize and then follows OnMoneyChanged until
 * OnDestroy removes the handler. The language button is also initialized here, which applies the
 * language stored in the save.
 */
namespace Assets.Scripts.Game.UI
{
    using UnityEngine;

    public class MainPanelView : UiView
    {
        public GameObject SingleGameButton;
        public GameObject AddCoinsButton;
        public GameObject SettingsButton;
        public GameObject AchievementsButton;
        public GameObject RatingsButton;
        public GameObject ShopButton;
        public GameObject ExitButton;

        public UILabel MoneyLabel;

        public UiLanguageButton LanguageButton;

        private GameManager _gameManager;

        public override void Initialize(GameManager gameManager, string viewName)
        {
            this._gameManager = gameManager;
            base.Initialize(gameManager, viewName);
            UIEventListener.Get(this.SingleGameButton).onClick += this.SingleGameButtonOnClicked;
            UIEventListener.Get(this.AddCoinsButton).onClick += this.AddCoinsOnClicked;
            UIEventListener.Get(this.SettingsButton).onClick += this.SettingsButtonOnClicked;
            UIEventListener.Get(this.AchievementsButton).onClick += this.AchievementsButtonOnClicked;
            UIEventListener.Get(this.RatingsButton).onClick += this.RatingsButtonOnClicked;
            UIEventListener.Get(this.ShopButton).onClick += this.ShopButtonOnClicked;
            UIEventListener.Get(this.ExitButton).onClick += this.ExitButtonOnClicked;
            this.MoneyLabel.text = this.GameManager.PlayerProgressManager.GetRealMoney().ToString();
            this.GameManager.PlayerProgressManager.OnMoneyChanged += this.MoneyChanged;
            this.LanguageButton.Initialize(gameManager);
        }

        private void SingleGameButtonOnClicked(GameObject go)
        {
            this.Hide();
            // Hides the menu, opens the garage and moves the camera to the garage position;
            // BackButtonClicked in GaragePanel does the reverse.
            this._gameManager.DisplayManager.ShowView("GaragePanel");
            this._gameManager.DisplayManager.SwitchCameraPositionTo(GarageCameraPosition.GaragePanel);
        }

        private void ExitButtonOnClicked(GameObject go)
        {
            // Application.Quit ends a built player; it has no effect inside the Unity editor.
            Application.Quit();
        }

        private void ShopButtonOnClicked(GameObject go)
        {
            // Shop and AddCoins both open ShopPanel without hiding this menu.
            this._gameManager.DisplayManager.ShowView("ShopPanel");
        }

        private void RatingsButtonOnClicked(GameObject go)
        {
        }

        private void AchievementsButtonOnClicked(GameObject go)
        {
        }

        private void SettingsButtonOnClicked(GameObject go)
        {
            // Opens the view registered as MainOptionsPanel on top of this menu without hiding it.
            this._gameManager.DisplayManager.ShowView("MainOptionsPanel");
        }

        private void AddCoinsOnClicked(GameObject go)
        {
            this._gameManager.DisplayManager.ShowView("ShopPanel");
        }

        private void MoneyChanged()
        {
            this.MoneyLabel.text = this.GameManager.PlayerProgressManager.GetRealMoney().ToString();
        }

        private void OnDestroy()
        {
            // Unsubscribes so that money changes after destruction do not reach this panel.
            this.GameManager.PlayerProgressManager.OnMoneyChanged -= this.MoneyChanged;
        }
    }
}
