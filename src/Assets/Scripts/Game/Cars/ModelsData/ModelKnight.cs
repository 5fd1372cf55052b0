/*
 * Defines the Knight model: speed 160, acceleration 13, strength 185, control 55, price 50000 or
 * 90000 early access, level requirement 5.
 */
namespace Assets.Scripts.Game.Cars.ModelsData
{
    public class ModelKnight : BaseCarData
    {
        public ModelKnight()
        {
            MaxSpeed.CurrentValue = 160;
            Acceleration.CurrentValue = 13;
            Strength.CurrentValue = 185;
            Control.CurrentValue = 55;

            Price = 50000;
            EarlyAccessPrice = 90000;

            LevelRequirement = 5;

            Name = "ModelKnight";
            LocalizedName = "car-knight";
            CarPrefabName = "Knight";
        }
    }
}
