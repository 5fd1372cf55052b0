/*
 * Runs the garage screen: browsing cars, buying the current one and moving to other views.
 * Initialize sets up the stats, name and locked-state widgets, which then follow car changes from
 * GarageManager on their own. It fills the level, XP and money displays once and keeps the money
 * label current through OnMoneyChanged until OnDestroy removes the handler. Buying goes through
 * BuyNowClicked and UnlockCar, which charge the player, add the car name to the save, write the
 * save and refresh the locked view.
 */
namespace Assets.Scripts.Game.UI
{
    using System;
    using Assets.Scripts.Game.Cars;
    using Assets.Scripts.Game.Cars.ModelsData;
    using UnityEngine;

    public class GaragePanel : UiView
    {
        public UiMenuCarStatsPanel CarStatsPanel;

        public UiMenuCarNameWidget CarNameWidget;

        public UiCarLockedView CarLockedView;

        public GameObject BackButton;

        public GameObject SelectTrackButton;

        public GameObject AddCoinsButton;

        public GameObject LeftArrowButton;

        public GameObject RightArrowButton;

        public UILabel MoneyLabel;

        public UILabel PlayerLevelLabel;

        public UISlider LevelProgressBar;

        private GameManager _gameManager;

        public override void Initialize(GameManager gameManager, string viewName)
        {
            base.Initialize(gameManager, viewName);
            this._gameManager = gameManager;

            this.CarStatsPanel.Initialize(gameManager);
            this.CarNameWidget.Initialize(this.GameManager);
            this.CarLockedView.Initialize(this.GameManager);
            // Level and XP progress are read only here, so they show the values from the time of
            // Initialize.
            this.LevelProgressBar.value = gameManager.PlayerProgressManager.GetXpNextLevelProgress();
            this.PlayerLevelLabel.text = Localization.Get("level") + " " + this._gameManager.PlayerProgressManager.CurrentSave.XpLevel;
            this.MoneyLabel.text = this.GameManager.PlayerProgressManager.GetRealMoney().ToString();
            this.GameManager.PlayerProgressManager.OnMoneyChanged += this.MoneyChanged;

            UIEventListener.Get(this.LeftArrowButton).onClick += this.PrevClicked;
            UIEventListener.Get(this.RightArrowButton).onClick += this.NextClicked;
            UIEventListener.Get(this.AddCoinsButton).onClick += this.AddCoinsClicked;
            UIEventListener.Get(this.BackButton).onClick += this.BackButtonClicked;
            UIEventListener.Get(this.SelectTrackButton).onClick += this.SelectTrackButtonClicked;

            // The buy button belongs to CarLockedView, but its click is handled here because
            // buying needs the money and save logic below.
            UIEventListener.Get(this.CarLockedView.BuyNowButton).onClick += this.BuyNowClicked;
        }

        private void SelectTrackButtonClicked(GameObject go)
        {
            // Track selection works only for a car the save lists as owned; for a locked car the
            // click does nothing.
            if (
                this.GameManager.PlayerProgressManager.CurrentSave.Cars.Contains(
                    this.GameManager.GarageManager.GetCurrentCarData().Name))
            {
                this.Hide();
                this._gameManager.DisplayManager.ShowView("RaceSelectPanel");
            }
        }

        private void BackButtonClicked(GameObject go)
        {
            this.Hide();
            this._gameManager.DisplayManager.ShowView("MainPanel");
            // Moves the garage camera back to the main menu position along with the view switch.
            this._gameManager.DisplayManager.SwitchCameraPositionTo(GarageCameraPosition.MainMenu);
        }

        private void AddCoinsClicked(GameObject go)
        {
            // Opens the shop without hiding the garage.
            this._gameManager.DisplayManager.ShowView("ShopPanel");
        }

        private void PrevClicked(GameObject go)
        {
            this.GameManager.GarageManager.ShowPrevCar();
        }

        private void NextClicked(GameObject go)
        {
            this.GameManager.GarageManager.ShowNextCar();
        }

        private void BuyNowClicked(GameObject go)
        {
            var carData = this.GameManager.GarageManager.GetCurrentCarData();
            // A player at or above the car's required level pays Price; below it, the player pays
            // EarlyAccessPrice. Example: XpLevel 4 against LevelRequirement 5 charges
            // EarlyAccessPrice.
            if (this.GameManager.PlayerProgressManager.CurrentSave.XpLevel >= carData.LevelRequirement)
            {
                this.UnlockCar(carData.Price, carData);
            }
            else
            {
                this.UnlockCar(carData.EarlyAccessPrice, carData);
            }
        }

        private void UnlockCar(int price, BaseCarData carData)
        {
            // Money is checked first, so a low balance goes to the shop dialog. RemoveMoney's
            // result still gates the unlock, so the car is added only when the charge goes
            // through.
            if (this.GameManager.PlayerProgressManager.GetRealMoney() >= price)
            {
                if (this.GameManager.PlayerProgressManager.RemoveMoney(price))
                {
                    // The save is written right after the name is added, and Refresh then hides
                    // the locked widget because the car now counts as owned.
                    this.GameManager.PlayerProgressManager.CurrentSave.Cars.Add(carData.Name);
                    this.GameManager.PlayerProgressManager.SaveCurrentProgress();
                    this.CarLockedView.Refresh(carData);
                }
            }
            else
            {
                this.ShowGoToShopDialog();
            }
        }

        private void OnLanguageChanged()
        {
            var carData = this.GameManager.GarageManager.GetCurrentCarData();
        }

        private void MoneyChanged()
        {
            this.MoneyLabel.text = this.GameManager.PlayerProgressManager.GetRealMoney().ToString();
        }

        private void OnDestroy()
        {
            // Removes the handler so the progress manager stops calling into this destroyed panel.
            this.GameManager.PlayerProgressManager.OnMoneyChanged -= this.MoneyChanged;
        }
    }
}
