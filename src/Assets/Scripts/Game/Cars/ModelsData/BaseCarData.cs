/*
 * Describes one car model's stats, prices, level requirement and names. The constructor creates
 * the four stats with localization keys and shared maximums: speed 200, acceleration 20, strength
 * 300, control 150. Subclasses fill in each CurrentValue, the prices, the level and the names. Any
 * field a subclass leaves unset keeps its default, 0 or null.
 */
using Assets.Scripts.Game.Cars.CarStats;
using UnityEngine;

namespace Assets.Scripts.Game.Cars.ModelsData
{
    public class BaseCarData
    {
        #region VARS

        public BaseCarStat MaxSpeed;
        public BaseCarStat Acceleration;
        public BaseCarStat Strength;
        public BaseCarStat Control;

        public int Price;
        public int EarlyAccessPrice;

        public int LevelRequirement;

        public string Name;
        public string LocalizedName;
        public string CarPrefabName;
        #endregion

        public BaseCarData()
        {
            MaxSpeed = new BaseCarStat();
            MaxSpeed.LocalizedName = "menu-max_speed";
            MaxSpeed.MaxValue = 200;

            Acceleration = new BaseCarStat();
            Acceleration.LocalizedName = "menu-acceleration";
            Acceleration.MaxValue = 20;

            Strength = new BaseCarStat();
            Strength.LocalizedName = "menu-strength";
            Strength.MaxValue = 300;

            Control = new BaseCarStat();
            Control.LocalizedName = "menu-control";
            Control.MaxValue = 150;
        }
    }
}
