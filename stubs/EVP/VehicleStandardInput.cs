// Stand-in for the vehicle physics package's VehicleStandardInput: arrow keys drive the VehicleController.
using UnityEngine;

namespace EVP
{
    public class VehicleStandardInput : MonoBehaviour
    {
        private VehicleController _vehicle;

        private void OnEnable()
        {
            _vehicle = GetComponent<VehicleController>();
        }

        // Read in the fixed step, after the controller: touch controls that write later in the same
        // step win, and every input falls back to 0 when nothing holds it.
        private void FixedUpdate()
        {
            bool back = Input.GetKey(KeyCode.DownArrow);
            bool braking = back && _vehicle.speed > 0;
            _vehicle.steerInput = Input.GetKey(KeyCode.LeftArrow) ? -1 : Input.GetKey(KeyCode.RightArrow) ? 1 : 0;
            _vehicle.throttleInput = Input.GetKey(KeyCode.UpArrow) ? 1 : back && !braking ? -1 : 0;
            _vehicle.brakeInput = braking ? 1 : 0;
        }
    }
}
