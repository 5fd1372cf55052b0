/*
 * Tracks one car's health, a wrecked state and a flipped-over timer, and offers ways to put the
 * car back upright. Init binds the car to the vehicle, damage and effect components on the same
 * object and must run before damage or respawn calls. Each frame, Update calls the subclass hook
 * OnUpdate and then refreshes the flip timer. MakeDamage lowers Health until it reaches zero, and
 * then calls OnWrecked once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game.Cars
{
    public class PlayerCarBase : MonoBehaviour {
        public float Health;
        public float MaxHealth;
        public float Damage;
        public bool IsWrecked { get; private set; }
        /// <summary>
        /// Set after three seconds of accumulated downtime. It is cleared only when the timer
        /// drains below zero or Respawn runs.
        /// </summary>
        public bool NeedRespawn { get; private set; }
        public string PlayerName { get; set; }

        public System.Action<PlayerCarBase, float> OnImpact;

        protected GameManager GameManager;
        protected EVP.VehicleController Vehicle;
        protected Transform CachedTransform;
        protected EVP.VehicleDamage VehicleDamage;
        protected CarDamageEffects DamageEffects;

        protected bool Initialized;
        /// <summary>
        /// Seconds of downtime, held between 0 and 6. Time spent upright drains it at the same rate
        /// it grew.
        /// </summary>
        protected float _downTime;
        
        public virtual void Init(GameManager gameManager, string playerName, List<Vector3> waypointsList) {
            PlayerName = playerName;
            GameManager = gameManager;
            Vehicle = GetComponent<EVP.VehicleController>();
            CachedTransform = transform;
            VehicleDamage = GetComponent<EVP.VehicleDamage>();
            // Takes the current mesh damage as the baseline, so only damage that happens after
            // Init counts against Health.
            Damage = VehicleDamage.meshDamage;
            DamageEffects = GetComponentInChildren<CarDamageEffects>();
            // Points every collider link in the hierarchy back to this car, so a hit on any child
            // collider can be traced to it.
            var carColliders = GetComponentsInChildren<CarLinkFromCollider>();
            foreach (var colliderLink in carColliders) {
                colliderLink.LinkToCar = this;
            }

            Initialized = true;
        }

        /// <summary>
        /// Wrecking happens once: after IsWrecked is set, later calls return at once and OnWrecked
        /// is not called again.
        /// </summary>
        public virtual void MakeDamage(float damagePoints) {
            if (IsWrecked)
                return;

            Health -= damagePoints;

            if (Health <= 0) {
                Health = 0;
                // The effect level is the fraction of health lost. For example, Health 40 of
                // MaxHealth 100 gives 0.6, and a wreck always gives 1.
                DamageEffects.SetDamage(1 - Health/MaxHealth);
                IsWrecked = true;
                OnWrecked();
            } else {
                DamageEffects.SetDamage(1 - Health/MaxHealth);
            }
        }

        private void Update() {
            OnUpdate(Time.deltaTime);
            CalculateTopDown();
        }

        private void CalculateTopDown() {
            var currentZ = CachedTransform.localEulerAngles.z;

            // A roll strictly between 60 and 200 degrees (or between -200 and -60) counts as lying
            // on the side or roof.
            if ((currentZ > -200 && currentZ < -60) || (currentZ > 60 && currentZ < 200)) {
                _downTime += Time.deltaTime;

                if (_downTime > 6) {
                    _downTime = 6;
                }
            }else {
                _downTime -= Time.deltaTime;
            }

            if (_downTime < 0) {
                NeedRespawn = false;
                _downTime = 0;
            }

            // Example: flipped for 3.1 seconds sets the flag. Once the car is righted it stays set
            // for about another 3.1 seconds, until the timer drains below zero.
            if (_downTime > 3) {
                NeedRespawn = true;
            }
        }

        public virtual void Respawn() {
            var lateAngles = CachedTransform.localEulerAngles;
            lateAngles.z = 0;
            CachedTransform.localEulerAngles = lateAngles;

            // Lifting the car one unit keeps the righted car from starting inside the ground.
            var localPosition = CachedTransform.localPosition;
            localPosition.y += 1;
            CachedTransform.localPosition = localPosition;

            NeedRespawn = false;
            _downTime = 0;
        }

        public void RespawnOnPoint() {
            var lateAngles = CachedTransform.localEulerAngles;
            lateAngles.z = 0;
            CachedTransform.localEulerAngles = lateAngles;

            var localPosition = CachedTransform.localPosition;
            localPosition.y += 1;            
            // Moves the car to a random enemy spawn point, chosen with an exclusive upper bound
            // over the list's count. Unlike Respawn, it leaves NeedRespawn and the timer
            // unchanged.
            CachedTransform.position = GameManager.GameLevelManager.EnemySpawnPoints[Random.Range(0, GameManager.GameLevelManager.EnemySpawnPoints.Count)].transform.position;
        }

        /// <summary>
        /// Runs every frame before the flip check, for subclasses to hook into.
        /// </summary>
        protected virtual void OnUpdate(float deltaTime) {

        }

        protected virtual void OnWrecked() {
        }
    }
}
