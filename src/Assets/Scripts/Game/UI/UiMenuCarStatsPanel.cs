/*
 * Shows the speed, acceleration, strength and control of the garage's current car as four
 * UiMenuCarStat rows. Initialize draws them once and subscribes Refresh so they redraw on each
 * OnCarChangeAction.
 */
namespace Assets.Scripts.Game.UI
{
    using Assets.Scripts.Game.Cars.ModelsData;

    using UnityEngine;

    public class UiMenuCarStatsPanel : MonoBehaviour
    {
        public UiMenuCarStat _speed;

        public UiMenuCarStat _acceleration;

        public UiMenuCarStat _strength;

        public UiMenuCarStat _control;

        public void Initialize(GameManager gameManager)
        {
            this.Refresh(gameManager.GarageManager.GetCurrentCarData());
            gameManager.GarageManager.OnCarChangeAction += this.Refresh;
        }

        /// <summary>
        /// Each call sets every row again from the given car's stats.
        /// </summary>
        public void Refresh(BaseCarData carData)
        {
            this._speed.Initialize(carData.MaxSpeed);
            this._acceleration.Initialize(carData.Acceleration);
            this._strength.Initialize(carData.Strength);
            this._control.Initialize(carData.Control);
        }
    }
}
