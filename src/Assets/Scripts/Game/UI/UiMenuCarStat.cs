/*
 * One stat row in the garage: a localized name and a slider set to the stat's CurrentValue divided
 * by its MaxValue.
 */
namespace Assets.Scripts.Game.UI
{
    using Assets.Scripts.Game.Cars.CarStats;

    using UnityEngine;

    public class UiMenuCarStat : MonoBehaviour
    {
        public UILabel NameLabel;

        public UISlider Slider;

        public void Initialize(BaseCarStat carStatData)
        {
            this.NameLabel.text = Localization.Get(carStatData.LocalizedName);
            this.Slider.value = carStatData.CurrentValue / carStatData.MaxValue;
        }
    }
}
