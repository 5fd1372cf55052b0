/*
 * Defines the RustyClassic model: speed 120, acceleration 10, strength 100, control 50, price 100;
 * early access price and level requirement stay 0.
 */
namespace Assets.Scripts.Game.Cars.ModelsData
{
    public class ModelRustyClassic : BaseCarData
    {
        public ModelRustyClassic()
        {
            MaxSpeed.CurrentValue = 120;
            Acceleration.CurrentValue = 10;
            Strength.CurrentValue = 100;
            Control.CurrentValue = 50;

            Price = 100;

            Name = "ModelRustyClassic";
            LocalizedName = "car-rusty_classic";
            CarPrefabName = "RustyClassic";
        }
    }
}
