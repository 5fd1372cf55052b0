/*
 * Trigger volume that respawns a car when the entering collider's object carries a
 * CarLinkFromCollider, by calling RespawnOnPoint on the linked car; other colliders are ignored.
 */
using UnityEngine;

namespace Assets.Scripts.Game.Cars
{
    public class CarRespawnOnCollide : MonoBehaviour
    {
        private void OnTriggerEnter(Collider other)
        {
            var link = other.gameObject.GetComponent<CarLinkFromCollider>();
            if (link != null)
            {
                link.LinkToCar.RespawnOnPoint();
            }
        }
    }
}
