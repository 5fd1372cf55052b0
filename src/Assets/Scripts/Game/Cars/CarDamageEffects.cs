/*
 * Shows car damage as black smoke whose opacity equals the damage value, turning the smoke object
 * on the first time damage is set.
 */
using UnityEngine;

namespace Assets.Scripts.Game.Cars
{
    public class CarDamageEffects : MonoBehaviour
    {
        public ParticleSystem Smoke;

        public void SetDamage(float damage)
        {
            if (!Smoke.gameObject.activeSelf)
            {
                Smoke.gameObject.SetActive(true);
            }

            Smoke.startColor = new Color(0.0f, 0.0f, 0.0f, damage);
        }
    }
}
