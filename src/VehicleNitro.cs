/*
 * Pushes the Rigidbody on this object forward along its local axis while its speed is below
 * maxVelocity. Impulse mode adds one impulse per key press, and Acceleration mode adds
 * mass-independent acceleration on each physics step while the key is held.
 */
using UnityEngine;

public class VehicleNitro : MonoBehaviour
{
    public enum Mode
    {
        Acceleration,
        Impulse
    }

    public Mode mode;

    private Rigidbody m_rigidbody;

    public float value = 10f;
    public float maxVelocity = 50f;
    public KeyCode key = KeyCode.N;

    private void OnEnable()
    {
        // GET RIGIDBODY
        m_rigidbody = this.GetComponent<Rigidbody>();
    }


    private void Update()
    {
        // GetKeyDown is true only in the frame of the press, so it is read in Update, since a
        // check in FixedUpdate could miss it.
        if (this.mode == Mode.Impulse)
        {
            if (Input.GetKeyDown(this.key))
            {
                if (this.m_rigidbody.velocity.magnitude < this.maxVelocity)
                    this.m_rigidbody.AddRelativeForce(Vector3.forward*this.value, ForceMode.Impulse);
            }
        }
    }


    private void FixedUpdate()
    {
        if (this.mode == Mode.Acceleration)
        {
            if (Input.GetKey(this.key))
            {
                // Speed is checked before the push, so it can end slightly above maxVelocity; for
                // example, at 49.9 with value 10, one step still adds 10 × fixedDeltaTime.
                if (this.m_rigidbody.velocity.magnitude < this.maxVelocity)
                    this.m_rigidbody.AddRelativeForce(Vector3.forward*this.value, ForceMode.Acceleration);
            }
        }
    }
}
