// Stand-in for the vehicle physics package's VehicleController: a plain arcade car on its Rigidbody.
using UnityEngine;

namespace EVP
{
    [RequireComponent(typeof(Rigidbody))]
    public class VehicleController : MonoBehaviour
    {
        public float steerInput;
        public float throttleInput;
        public float brakeInput;

        private Rigidbody _body;

        public float speed
        {
            get { return Vector3.Dot(_body.velocity, transform.forward); }
        }

        private void OnEnable()
        {
            _body = GetComponent<Rigidbody>();
        }

        private void FixedUpdate()
        {
            float dt = Time.fixedDeltaTime;
            Vector3 v = _body.velocity;
            float forward = Vector3.Dot(v, transform.forward);
            float side = Vector3.Dot(v, transform.right);
            float up = Vector3.Dot(v, transform.up);

            // Speed here follows fixed rates, clamped to -15..45 along the car's forward axis,
            // whereas the vehicle physics package's controller drives the car through wheel
            // colliders and tyre grip.
            forward = Mathf.Clamp(forward + throttleInput * 12f * dt, -15f, 45f);
            forward = Mathf.MoveTowards(forward, 0, brakeInput * 20f * dt);
            if (throttleInput == 0)
                forward = Mathf.MoveTowards(forward, 0, 0.5f * dt);

            Vector3 angles = transform.eulerAngles;
            angles.y += steerInput * forward * 3f * dt;
            transform.eulerAngles = angles;

            _body.velocity = transform.forward * forward + transform.right * (side * 0.1f) + transform.up * up;
        }

        private void OnCollisionEnter(Collision collision)
        {
            Vector3 away = transform.position - collision.transform.position;
            away.y = 0;
            away = away.sqrMagnitude > 0 ? away.normalized : -transform.forward;
            Vector3 v = _body.velocity;
            float into = Vector3.Dot(v, away);
            if (into < 0)
                v -= away * into;
            _body.velocity = (v + away * (collision.relativeVelocity.magnitude * 0.5f)) * 0.7f;
        }
    }
}
