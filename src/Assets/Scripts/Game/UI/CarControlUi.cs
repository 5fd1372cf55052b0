/*
 * Turns on-screen button presses into input for a VehicleController. The press handlers only
 * record which of the four buttons are held. FixedUpdate turns those flags into steer, throttle
 * and brake values on every physics step, while a release resets the matching input to 0 at once.
 * Initialize must run first: it wires the buttons, finds the PlayerCarController on the car for
 * respawn and wreck state, and starts the CarStatsUi on this same GameObject.
 */
namespace Assets.Scripts.Game.UI
{
    using Assets.Scripts.Game.Cars;
    using EVP;
    using UnityEngine;

    public class CarControlUi : MonoBehaviour
    {
        public GameObject LeftTurnButton;

        public GameObject RightTurnButton;

        public GameObject AccelerateButton;

        public GameObject BrakeButton;

        public GameObject RespawnButton;

        private VehicleController _car;

        private PlayerCarController _carController;

        private bool _right;

        private bool _left;

        private bool _acc;

        private bool _brake;

        private bool _initialized;

        public void Initialize(VehicleController car)
        {
            this._car = car;
            // The car's GameObject must carry a PlayerCarController, because FixedUpdate reads
            // IsWrecked and NeedRespawn from it on every step.
            this._carController = this._car.gameObject.GetComponent<PlayerCarController>();
            UIEventListener.Get(this.LeftTurnButton).onPress += this.LeftPressed;
            UIEventListener.Get(this.RightTurnButton).onPress += this.RightPressed;
            UIEventListener.Get(this.AccelerateButton).onPress += this.AccPressed;
            UIEventListener.Get(this.BrakeButton).onPress += this.BrakePressed;
            // Respawn uses onClick rather than onPress, so it fires once per tap and keeps no held
            // state.
            UIEventListener.Get(this.RespawnButton).onClick += this.RespawnClicked;
            // Needs a CarStatsUi component on this GameObject; without one GetComponent returns
            // null and the call throws.
            GetComponent<CarStatsUi>().Init(car);
            // Set last, so FixedUpdate stays idle until every handler and reference above is in
            // place.
            this._initialized = true;
        }

        private void RightPressed(GameObject go, bool pressed)
        {
            // Steering is only written in FixedUpdate; here, releasing sets it to 0. If right is
            // released while left is still held, the next step sets it back to -1.
            this._right = pressed;
            if (!pressed)
            {
                this._car.steerInput = 0;
            }
        }

        private void LeftPressed(GameObject go, bool pressed)
        {
            this._left = pressed;
            if (!pressed)
            {
                this._car.steerInput = 0;
            }
        }

        private void AccPressed(GameObject go, bool pressed)
        {
            // Accelerate is ignored while brake is held, so pressing both keeps only the brake.
            if (!this._brake)
            {
                this._acc = pressed;
            }
            else
            {
                this._acc = false;
            }

            if (!pressed)
            {
                // Releasing accelerate zeroes throttle even while reversing; if brake is still
                // held, the next step sets it to -1 again.
                this._car.throttleInput = 0;
            }
        }

        /// <summary>
        /// Starting to brake clears accelerate, so releasing brake does not resume throttle until
        /// accelerate is pressed again. Releasing brake also ends the braking or reversing.
        /// </summary>
        private void BrakePressed(GameObject go, bool pressed)
        {
            this._brake = pressed;
            if (pressed)
            {
                this._acc = false;
            }
            else
            {
                this._car.brakeInput = 0;
                this._car.throttleInput = 0;
            }
        }

        private void RespawnClicked(GameObject go)
        {
            this._carController.Respawn();
        }

        private void FixedUpdate()
        {
            if (!this._initialized)
            {
                return;
            }
            // A wrecked car gets no new input, and the respawn button keeps its last state.
            if (this._carController.IsWrecked)
            {
                return;
            }
            // The button is toggled only when its state differs, so SetActive is not called on
            // every step.
            if (this._carController.NeedRespawn)
            {
                if (!this.RespawnButton.activeSelf)
                {
                    this.RespawnButton.SetActive(true);
                }
            }
            else if (this.RespawnButton.activeSelf)
            {
                this.RespawnButton.SetActive(false);
            }

            // Left wins when both are held. Releasing a button sets its input back to 0 in its
            // handler.
            if (this._left)
            {
                this._car.steerInput = -1;
            }
            else if (this._right)
            {
                this._car.steerInput = 1;
            }

            if (this._brake)
            {
                // At zero or negative speed the brake button drives in reverse with throttle -1;
                // while the car still moves forward it applies full brake. Example: speed 3 sets
                // brakeInput 1, and speed 0 sets throttleInput -1.
                if (this._car.speed <= 0)
                {
                    this._car.throttleInput = -1;
                }
                else
                {
                    this._car.brakeInput = 1;
                }
            }
            else if (this._acc)
            {
                this._car.throttleInput = 1;
            }
        }
    }
}
