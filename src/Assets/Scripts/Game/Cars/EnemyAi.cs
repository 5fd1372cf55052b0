/*
 * Drives an AI car that chases the player, another car or a random waypoint. Each frame, OnUpdate
 * applies new mesh damage and may divert the car backwards on a hit. It then picks a target when
 * it has none, and otherwise runs CalculatePath, which turns the angle to the target into throttle
 * and steering. A coroutine sets Reverse every 2 s when the car has barely moved. Sharp turns at
 * speed hand control to FastTurnCoroutine, which blocks CalculatePath while it runs. Vector3.one
 * marks "no waypoint" throughout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game.Cars
{
    public class EnemyAi : PlayerCarBase
    {
        #region Vars

        private PlayerCarBase _targetCar;

        [SerializeField]
        private List<Vector3> _waypointsList;
        [SerializeField]
        private Vector3 _targetWaypoint;

        private Color _color;
        private bool _isTurning;
        private Vector3 _lastPosition; 

        public bool Reverse;
        public float ChaseTime;

        private List<PlayerCarBase> _enemysList; 

        #endregion

        public override void Init(GameManager gameManager, string playerName, List<Vector3> waypointsList)
        {
            Health = 100;
            MaxHealth = 100;
            _waypointsList = waypointsList;
            _targetWaypoint = Vector3.one;
            _lastPosition = Vector3.one;
            base.Init(gameManager, playerName, waypointsList);
           
            // Started by method name, so renaming CheckPositionWithDelay breaks it without a
            // compile error.
            StartCoroutine("CheckPositionWithDelay", 2f);
        }
     
        IEnumerator CheckPositionWithDelay(float delay)
        {
            for (;;)
            {
                yield return new WaitForSeconds(delay);              
                CheckPosition();
            }   
        }

        void CheckPosition()
        {
            // Moving under 1 unit in the last interval makes the car back up until a later check
            // sees it moving; e.g. 0.4 units in 2 s sets Reverse.
            Reverse = Vector3.Distance(transform.position, _lastPosition) < 1;

            _lastPosition = transform.position;
        }

        protected override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            if (!Initialized || IsWrecked)
		    {
                return;
            }

            if(NeedRespawn)
                Respawn();

            // Converts growth in mesh damage into health damage at 25 per unit; e.g. meshDamage
            // rising from 0.2 to 0.4 gives MakeDamage(5). Damage then records the level already
            // applied.
            if ( Damage < VehicleDamage.meshDamage)
            {
                MakeDamage( ( VehicleDamage.meshDamage - Damage ) * 25.0f);
                Damage = VehicleDamage.meshDamage;

                // Range(0, 100) returns 0..99, so values 71..99 give a 29% chance to aim 10 units
                // back along world z, drawn in red.
                if ( UnityEngine.Random.Range( 0 , 100 ) > 70 )
                {
                    _targetWaypoint = new Vector3(transform.position.x, transform.position.y, transform.position.z - 10);
                    _color = Color.red;
                }

                if (IsWrecked)
                {
                    return;
                }
            }
			
			if(_targetCar == null)
			{
				FindTarget();
			}
			else
			{
                CalculatePath();
            }
        }
		
		void CalculatePath()
		{
            if (_isTurning)
            {
                return;
            }

            // ChaseTime grows only in frames that reach the end of this method, so a stuck car or
            // one in a fast turn retargets later.
            if (ChaseTime > 10)
            {
                FindTarget();
                return;
            }

            // Reaching within 5 units of a waypoint clears it and picks a fresh target.
            if (_targetWaypoint != Vector3.one)
            {
                if (Vector3.Distance(transform.position, _targetWaypoint) < 5.0f)
                {
                    _targetWaypoint = Vector3.one;
                    FindTarget();
                }
            }

            float delta = Time.deltaTime;
            float velocity = Vehicle.speed;

            Vector3 targetDirection;
            
            if(_targetWaypoint != Vector3.one)
            {
                targetDirection = (_targetWaypoint - CachedTransform.position).normalized;
            }
            else
            {
                targetDirection = (_targetCar.transform.position - CachedTransform.position).normalized;
            }

            // FromToRotation gives y in 0..360; folding it into -180..180 makes the sign the turn
            // direction, e.g. 300 becomes -60.
            Vector3 carEulerAngles = Quaternion.FromToRotation(CachedTransform.forward, targetDirection).eulerAngles;
            if (carEulerAngles.y > 180)
                carEulerAngles.y = carEulerAngles.y - 360;
            if (carEulerAngles.y < -180)
                carEulerAngles.y = carEulerAngles.y + 360;

            // At exactly 0, ±90 or 180 no branch below matches, so full throttle is applied and
            // the last steerInput is kept.
            float throttle = 1f;
            if (Reverse)
            {
                throttle = -1.0f;
            } 
            else if (carEulerAngles.y < 0 && carEulerAngles.y > -90)
            {
                // Target within 90° to one side: steering grows with the angle and throttle drops,
                // e.g. -60° gives steer -0.67 and throttle 0.33. Above 0.7 (about 63°) at a speed
                // over 35, a fast turn takes over.
                float steerCoefNegative = -carEulerAngles.y / 90;

                if (steerCoefNegative > 0.7f && velocity > 35)
                {
                    MakeFastTurn(-90);
                    return;
                }

                throttle = 1.0f - steerCoefNegative;

                if (Vehicle.speed > 0.0f)
                {
                    Vehicle.steerInput = -steerCoefNegative;
                }
            }
            else if (carEulerAngles.y > 0 && carEulerAngles.y < 90)
            {
                float steerCoefPositive = carEulerAngles.y / 90;

                if (steerCoefPositive > 0.7f && velocity > 35)
                {
                    MakeFastTurn(90);
                    return;
                }

                throttle = 1.0f - steerCoefPositive;

                if (Vehicle.speed > 0.0f)
                {
                    Vehicle.steerInput = steerCoefPositive;
                }
                
            }
            else if (carEulerAngles.y < -90 && carEulerAngles.y > -180)
            {
                // Target behind: at a speed over 30 a fast turn of the same angle starts, since
                // -180 times this coefficient gives back carEulerAngles.y. Slower than that, the
                // car reverses, with the steering sign chosen by the direction of travel.
                float steerCoefNegative = (-carEulerAngles.y / 180);

                if (velocity > 30)
                {
                    MakeFastTurn(-180 * steerCoefNegative);
                    return;
                }
                
                throttle = -1.0f;
                if (velocity > 0)
                {
                    Vehicle.steerInput = -1.0f;
                }
                else
                {
                    Vehicle.steerInput = 1.0f;
                }
                
            }
            else if (carEulerAngles.y > 90 && carEulerAngles.y < 180)
            {
                float steerCoefPositive = (carEulerAngles.y / 180);

                if (velocity > 30)
                {
                    MakeFastTurn(180 * steerCoefPositive);
                    return;
                }

                throttle = -1.0f;
                if (velocity > 0)
                {
                    Vehicle.steerInput = 1.0f;
                } else
                {
                    Vehicle.steerInput = -1.0f;
                }
            }

            Vehicle.throttleInput = throttle;

            ChaseTime += delta;

            if (_targetWaypoint != Vector3.one)
            {
                Debug.DrawLine(transform.position, _targetWaypoint, _color);
            }
            else
            {
                Debug.DrawLine(transform.position, _targetCar.transform.position, Color.magenta);
            }
        }

        void MakeFastTurn(float degrees)
        {
            StartCoroutine(FastTurnCoroutine(degrees));
        }

        /// <summary>
        /// Holds full lock and reverse throttle for 2 s per 180°, e.g. -90 gives one second at
        /// steer -1; _isTurning keeps CalculatePath out until it ends.
        /// </summary>
        IEnumerator FastTurnCoroutine(float degrees)
        {
            _isTurning = true;
            {
                float vehSteer = 0;
                float time = 0;

                if (degrees < 0)
                {
                    vehSteer = -1;
                    time = 2 * -degrees / 180;
                } 
                else
                {
                    vehSteer = 1;
                    time = 2 * degrees / 180;
                }

                while(time > 0)
                {
                    time -= Time.deltaTime;
                    Vehicle.steerInput = vehSteer;
                    Vehicle.throttleInput = -1;

                    yield return new WaitForEndOfFrame();
                }
            }
            _isTurning = false;
        }
		
		/// <summary>
		/// Values 71..99 (29%) pick either another car (values 51..99, 49% of those) or a random
		/// waypoint; values 0..70 (71%) target the player car. The waypoint branch leaves
		/// _targetCar as is, so while it is null OnUpdate calls this again next frame.
		/// </summary>
		void FindTarget()
		{
            if (Random.Range(0, 100) > 70)
            {
                if (Random.Range(0, 100) > 50)
                {
                    // Copies the car list, so removing this car leaves the level's list untouched.
                    _enemysList = new List<PlayerCarBase>(GameManager.GameLevelManager.Cars);
                    _enemysList.Remove(this);

                    _targetCar = _enemysList[UnityEngine.Random.Range(0, _enemysList.Count)];
                } else
                {
                    _targetWaypoint = _waypointsList[Random.Range(0, _waypointsList.Count)];
                    _color = Color.cyan;
                }
            } 
            else
            {
                _targetCar = GameManager.GameLevelManager.PlayerCar;
            }
            ChaseTime = 0;
		}

        /// <summary>
        /// A wrecked car stops steering and throttle and brakes fully.
        /// </summary>
        protected override void OnWrecked()
        {
            Vehicle.steerInput = 0;
            Vehicle.throttleInput = 0;
            Vehicle.brakeInput = 1;
        }

    }
}
