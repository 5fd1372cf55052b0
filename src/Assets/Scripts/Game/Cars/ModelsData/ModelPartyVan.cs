/*
 * Defines the PartyVan model: speed 80, acceleration 6, strength 200, control 30, price 200; early
 * access price and level requirement stay 0.
 */
namespace Assets.Scripts.Game.Cars.ModelsData
{
    public class ModelPartyVan : BaseCarData
    {
        public ModelPartyVan()
        {
            MaxSpeed.CurrentValue = 80;
            Acceleration.CurrentValue = 6;
            Strength.CurrentValue = 200;
            Control.CurrentValue = 30;

            Price = 200;

            Name = "ModelPartyVan";
            LocalizedName = "car-party_van";
            CarPrefabName = "PartyVan";
        }
    }
}
