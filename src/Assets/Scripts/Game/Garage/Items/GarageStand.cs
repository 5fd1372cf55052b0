/*
 * Spins this object around its local y axis at one full turn every 4 seconds. At 60 frames per
 * second that is 1.5 degrees a frame, and x and z are held at zero.
 */
using UnityEngine;

namespace Assets.Scripts.Game.Garage.Items {
    public class GarageStand : MonoBehaviour {
        private Transform _cachedTransform;
        private Vector3 _rotationVec;
        private float _rotTime;

        private void Start() {
            _cachedTransform = gameObject.transform;
            _rotationVec = Vector3.zero;
            _rotTime = 4;
        }

        private void Update() {
            _rotationVec.y += Time.deltaTime / _rotTime * 360;
            // Wrapping keeps the angle from growing without bound.
            if (_rotationVec.y > 360) {
                _rotationVec.y -= 360;
            }
            _cachedTransform.localEulerAngles = _rotationVec;
        }
    }
}
