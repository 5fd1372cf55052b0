// Stand-in for the vehicle physics package's tyre mark and particle effects: types only.
using UnityEngine;

namespace EVP
{
    public class TireMarksRenderer : MonoBehaviour
    {
    }

    public class TireParticleEmitter : MonoBehaviour
    {
    }
}
