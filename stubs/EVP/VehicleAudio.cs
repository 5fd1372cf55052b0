// Stand-in for the vehicle physics package's VehicleAudio: holds the engine sound's source.
using UnityEngine;

namespace EVP
{
    public class VehicleAudio : MonoBehaviour
    {
        public AudioSource audioClipTemplate;
    }
}
