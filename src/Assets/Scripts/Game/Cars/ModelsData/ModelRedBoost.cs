/*
 * Defines the RedBoost model: speed 110, acceleration 9, strength 80, control 70, price 1000 or
 * 3000 early access, level requirement 3.
 */
namespace Assets.Scripts.Game.Cars.ModelsData
{
    public class ModelRedBoost : BaseCarData
    {
        public ModelRedBoost()
        {
            MaxSpeed.CurrentValue = 110;
            Acceleration.CurrentValue = 9;
            Strength.CurrentValue = 80;
            Control.CurrentValue = 70;

            Price = 1000;
            EarlyAccessPrice = 3000;

            LevelRequirement = 3;

            Name = "ModelRedBoost";
            LocalizedName = "car-red_boost";
            CarPrefabName = "RedBoost";
        }
    }
}
