/*
 * Defines the Comet model: speed 170, acceleration 15, strength 200, control 60, price 100000 or
 * 150000 early access, level requirement 6.
 */
namespace Assets.Scripts.Game.Cars.ModelsData
{
    public class ModelComet : BaseCarData
    {
        public ModelComet()
        {
            MaxSpeed.CurrentValue = 170;
            Acceleration.CurrentValue = 15;
            Strength.CurrentValue = 200;
            Control.CurrentValue = 60;

            Price = 100000;
            EarlyAccessPrice = 150000;

            LevelRequirement = 6;

            Name = "ModelComet";
            LocalizedName = "car-comet";
            CarPrefabName = "Comet";
        }
    }
}
