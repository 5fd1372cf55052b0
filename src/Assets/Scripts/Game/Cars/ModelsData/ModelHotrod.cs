/*
 * Defines the Hotrod model: speed 140, acceleration 10, strength 130, control 55, price 10000 or
 * 20000 early access, level requirement 2.
 */
namespace Assets.Scripts.Game.Cars.ModelsData
{
    public class ModelHotrod : BaseCarData
    {
        public ModelHotrod()
        {
            MaxSpeed.CurrentValue = 140;
            Acceleration.CurrentValue = 10;
            Strength.CurrentValue = 130;
            Control.CurrentValue = 55;

            Price = 10000;
            EarlyAccessPrice = 20000;

            LevelRequirement = 2;

            Name = "ModelHotrod";
            LocalizedName = "car-hotrod";
            CarPrefabName = "Hotrod";
        }
    }
}
