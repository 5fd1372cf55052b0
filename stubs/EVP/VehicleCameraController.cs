// Stand-in for the vehicle physics package's VehicleCameraController: follows the target from behind and above.
using UnityEngine;

namespace EVP
{
    public class VehicleCameraController : MonoBehaviour
    {
        public Transform target;

        private void LateUpdate()
        {
            if (target == null)
                return;
            transform.position = target.position - target.forward * 8f + Vector3.up * 4f;
            transform.LookAt(target);
        }
    }
}
