// Stand-in for the vehicle physics package's VehicleDamage: damage grows with each impact's speed.
using UnityEngine;

namespace EVP
{
    public class VehicleDamage : MonoBehaviour
    {
        public float meshDamage;

        private void OnCollisionEnter(Collision collision)
        {
            meshDamage += collision.relativeVelocity.magnitude * 0.02f;
        }
    }
}
