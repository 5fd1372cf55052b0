/*
 * Defines the Rhino model: speed 110, acceleration 7, strength 220, control 80, price 30000 or
 * 60000 early access, level requirement 4.
 */
namespace Assets.Scripts.Game.Cars.ModelsData
{
    public class ModelRhino : BaseCarData
    {
        public ModelRhino()
        {
            MaxSpeed.CurrentValue = 110;
            Acceleration.CurrentValue = 7;
            Strength.CurrentValue = 220;
            Control.CurrentValue = 80;

            Price = 30000;
            EarlyAccessPrice = 60000;

            LevelRequirement = 4;

            Name = "ModelRhino";
            LocalizedName = "car-rhino";
            CarPrefabName = "Rhino";
        }
    }
}
