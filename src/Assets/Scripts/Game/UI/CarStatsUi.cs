/*
 * Shows the player's speed and health every frame, read from the VehicleController and
 * PlayerCarController passed to Init. Tapping the speed widget switches the speed unit.
 */
namespace Assets.Scripts.Game.UI
{
    using Assets.Scripts.Game.Cars;

    using EVP;

    using UnityEngine;

    public class CarStatsUi : MonoBehaviour
    {
        public UISprite DamageFillSprite;

        public UILabel DamageLabel;

        public GameObject SpeedWidget;

        public UILabel SpeedLabel;

        private VehicleController _carController;

        private PlayerCarController _playerCar;

        /// <summary>
        /// Starts false, so speed shows in kph until the widget is first tapped.
        /// </summary>
        private bool _mph = false;

        public void Init(VehicleController car)
        {
            this._carController = car;
            this._playerCar = car.gameObject.GetComponent<PlayerCarController>();

            UIEventListener.Get(this.SpeedWidget).onClick += go => { this._mph = !this._mph; };
        }

        private void Update()
        {
            if (this._carController != null)
            {
                // Negative speed shows "R" instead of a number. Example: speed 25 reads "80 kph"
                // (25 × 3.2) or "50 mph" (25 × 2), rounded to whole numbers.
                if (this._carController.speed >= 0)
                {
                    this.SpeedLabel.text = !this._mph ? (this._carController.speed * 3.2f).ToString("0") + " " + Localization.Get("kph") : (this._carController.speed * 2).ToString("0") + " " + Localization.Get("mph");
                }
                else
                {
                    this.SpeedLabel.text = "R";
                }
            }

            // Both blocks are skipped until Init has set the references; the label shows health
            // over max, for example "75/100".
            if (this._playerCar != null)
            {
                this.DamageFillSprite.fillAmount = this._playerCar.Health / this._playerCar.MaxHealth;
                this.DamageLabel.text = this._playerCar.Health.ToString("0") + "/" + this._playerCar.MaxHealth.ToString("0");
            }
        }
    }
}
