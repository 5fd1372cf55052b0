/*
 * Shows the localized name of the car in the garage, once at Initialize and again on each
 * OnCarChangeAction.
 */
namespace Assets.Scripts.Game.UI
{
    using Assets.Scripts.Game.Cars.ModelsData;

    using UnityEngine;

    public class UiMenuCarNameWidget : MonoBehaviour
    {
        public UILabel CarNameLabel;

        public void Initialize(GameManager gameManager)
        {
            this.Refresh(gameManager.GarageManager.GetCurrentCarData());
            gameManager.GarageManager.OnCarChangeAction += data =>
            {
                this.CarNameLabel.text = Localization.Get(data.LocalizedName);
            };
        }

        public void Refresh(BaseCarData carData)
        {
            // LocalizedName is a localization key that Localization.Get turns into the shown text.
            this.CarNameLabel.text = Localization.Get(carData.LocalizedName);
        }
    }
}
