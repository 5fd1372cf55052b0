/*
 * Defines the FamilyGuy model: speed 90, acceleration 9, strength 110, control 60, price 100;
 * early access price and level requirement stay 0.
 */
namespace Assets.Scripts.Game.Cars.ModelsData
{
    public class ModelFamilyGuy : BaseCarData
    {
        public ModelFamilyGuy()
        {
            MaxSpeed.CurrentValue = 90;
            Acceleration.CurrentValue = 9;
            Strength.CurrentValue = 110;
            Control.CurrentValue = 60;

            Price = 100;

            Name = "ModelFamilyGuy";
            LocalizedName = "car-family_guy";
            CarPrefabName = "FamilyGuy";
        }
    }
}
