/*
 * Shows the lock overlay and buy button for the car currently shown in the garage. Initialize
 * draws it for the current car and redraws it on every OnCarChangeAction. GaragePanel also calls
 * Refresh after a purchase so the overlay disappears.
 */
namespace Assets.Scripts.Game.UI
{
    using System;

    using Assets.Scripts.Game.Cars.ModelsData;

    using UnityEngine;

    public class UiCarLockedView : MonoBehaviour
    {
        public GameObject RootWidget;

        public GameObject BuyNowButton;

        public UILabel BuyNowButtonLabel;

        public UISprite LockedSprite;

        public UILabel LockedLabel;

        private GameManager _gameManager;

        public void Initialize(GameManager gameManager)
        {
            this._gameManager = gameManager;

            gameManager.GarageManager.OnCarChangeAction += this.Refresh;
            this.Refresh(gameManager.GarageManager.GetCurrentCarData());
        }

        public void Refresh(BaseCarData carData)
        {
            // An owned car hides the whole widget.
            if (
                this._gameManager.PlayerProgressManager.CurrentSave.Cars.Contains(
                    carData.Name))
            {
                this.RootWidget.SetActive(false);
            }
            else
            {
                this.RootWidget.SetActive(true);
                this.BuyNowButton.SetActive(true);
                int carLevel = this._gameManager.PlayerProgressManager.CurrentSave.XpLevel;
                // A player who meets the level requirement sees the normal Price with no lock
                // icon. Below it, the player sees the needed level and the EarlyAccessPrice, which
                // is what GaragePanel.BuyNowClicked charges. Example: requirement 5 with XpLevel 5
                // uses Price.
                if (carLevel >= carData.LevelRequirement)
                {
                    this.LockedSprite.enabled = false;
                    this.LockedLabel.text = Localization.Get("car_locked") + " " + carData.Price + "$ to buy";
                    this.BuyNowButtonLabel.text = Localization.Get("buy") + " " + carData.Price + " $";
                }
                else
                {
                    this.LockedSprite.enabled = true;
                    this.LockedLabel.text = Localization.Get("need_level") + " " + carData.LevelRequirement;
                    this.BuyNowButtonLabel.text = Localization.Get("buy_now") + " " + carData.EarlyAccessPrice + " $";
                }
            }
        }

        private void OnDestroy()
        {
            // Removes the handler so car changes after destruction do not call Refresh here.
            this._gameManager.GarageManager.OnCarChangeAction -= this.Refresh;
        }
    }
}
