/*
 * Turns the mesh damage reported by the vehicle into Health loss for the human-driven car, and
 * locks its controls once it is wrecked.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Scripts.Game.Cars {
    public class PlayerCarController : PlayerCarBase {
        public override void Init(GameManager gameManager, string playerName, List<Vector3> waypointsList) {
            // Health must be set before base.Init, which marks the car as initialized.
            Health = 100;
            MaxHealth = 100;
            base.Init(gameManager, playerName, waypointsList);
        }

        protected override void OnUpdate(float deltaTime) {
            base.OnUpdate(deltaTime);

            if (!IsWrecked && Damage < VehicleDamage.meshDamage)
            {
                // Each rise in mesh damage costs 25 health per unit. For example, a rise from 0.1
                // to 0.3 deducts 5, and the new baseline makes sure each rise is counted only
                // once.
                MakeDamage((VehicleDamage.meshDamage - Damage) * 25);
                Damage = VehicleDamage.meshDamage;
            }
        }

        protected override void OnWrecked() {
            // A wrecked car stops steering and accelerating and holds full brake.
            Vehicle.steerInput = 0;
            Vehicle.throttleInput = 0;
            Vehicle.brakeInput = 1;
        }
    }
}
