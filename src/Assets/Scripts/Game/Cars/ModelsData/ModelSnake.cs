/*
 * Defines the Snake model: speed 130, acceleration 9, strength 120, control 50, with both prices
 * set to 0 and level requirement 1.
 */
namespace Assets.Scripts.Game.Cars.ModelsData
{
    public class ModelSnake : BaseCarData
    {
        public ModelSnake()
        {
            MaxSpeed.CurrentValue = 130;
            Acceleration.CurrentValue = 9;
            Strength.CurrentValue = 120;
            Control.CurrentValue = 50;

            Price = 0;
            EarlyAccessPrice = 0;

            LevelRequirement = 1;

            Name = "ModelSnake";
            LocalizedName = "car-snake";
            CarPrefabName = "Snake";
        }
    }
}
