/*
 * Defines the Bimmer model: speed 170/200, acceleration 14/20, strength 100/300, control 110/150,
 * price 15000 or 30000 early access, level requirement 10.
 */
namespace Assets.Scripts.Game.Cars.ModelsData
{
    public class ModelBimmer : BaseCarData
    {
        public ModelBimmer()
        {
            MaxSpeed.CurrentValue = 170;
            Acceleration.CurrentValue = 14;
            Strength.CurrentValue = 100;
            Control.CurrentValue = 110;

            Price = 15000;
            EarlyAccessPrice = 30000;

            LevelRequirement = 10;

            Name = "ModelBimmer";
            LocalizedName = "car-bimmer";
            CarPrefabName = "Bimmer";
        }
    }
}
