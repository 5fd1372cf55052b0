/*
 * Holds one car stat: a localization key, the car's value and the scale maximum.
 */
using UnityEngine;

namespace Assets.Scripts.Game.Cars.CarStats
{
    public class BaseCarStat
    {
        public string LocalizedName;
        public float CurrentValue;
        public float MaxValue;
    }
}
