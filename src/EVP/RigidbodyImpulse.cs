namespace EVP
{
    using UnityEngine;
    /// <summary>
    /// This script was created only for demonstration purposes.
    /// Do not use it as a part of your game.
    /// </summary>
    [RequireComponentAttribute(typeof(Rigidbody))]
    public class RigidbodyImpulse : MonoBehaviour
    {
        private Rigidbody m_rigidbody;

        public float velocity = 6f;
        public Vector3 direction = Vector3.up;
        public KeyCode key = KeyCode.E;

        /// <summary>
        /// RequireComponent guarantees a Rigidbody, and it is fetched again on every enable.
        /// </summary>
        private void OnEnable()
        {
            // GET RIGIDBODY
            m_rigidbody = GetComponent<Rigidbody>();
        }


        private void Update()
        {
            // The direction is normalized, so only velocity sets the strength. With Impulse the
            // speed change is velocity/mass, so 6 on a 2 kg body gives 3 m/s.
            if (Input.GetKeyDown(key))
                m_rigidbody.AddForce(direction.normalized*velocity, ForceMode.Impulse);
        }
    }
}
