/*
 * Declares an empty car component with no fields or behaviour.
 */
using UnityEngine;


namespace Assets.Scripts.Game.Cars
{
    public class CarAudio : MonoBehaviour
    {
    }
}
