/*
 * Lets a collider's object point back to the car it belongs to.
 */
using UnityEngine;

public class CarLinkFromCollider : MonoBehaviour
{
    public Assets.Scripts.Game.Cars.PlayerCarBase LinkToCar;
}
