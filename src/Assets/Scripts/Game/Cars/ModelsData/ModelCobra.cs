/*
 * Defines the Cobra model: speed 170 is not used here; values are speed 160, acceleration 13,
 * strength 170, control 50, price 25000 or 40000 early access, level requirement 3.
 */
namespace Assets.Scripts.Game.Cars.ModelsData
{
    public class ModelCobra : BaseCarData
    {
        public ModelCobra()
        {
            MaxSpeed.CurrentValue = 160;
            Acceleration.CurrentValue = 13;
            Strength.CurrentValue = 170;
            Control.CurrentValue = 50;

            Price = 25000;
            EarlyAccessPrice = 40000;

            LevelRequirement = 3;

            Name = "ModelCobra";
            LocalizedName = "car-cobra";
            CarPrefabName = "Cobra";
        }
    }
}
