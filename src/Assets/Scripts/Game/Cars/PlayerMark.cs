/*
 * Adds no fields or behaviour; objects only carry this component type.
 */
using UnityEngine;

namespace Assets.Scripts.Game.Cars
{
    public class PlayerMark : MonoBehaviour {        
    }
}
