/*
 * Spins this object around its local y axis, taking one turn per RotationTime seconds. The period
 * is copied once at Start, so changing RotationTime later has no effect. x and z are held at zero.
 */
using UnityEngine;

namespace Assets.Scripts.Game.Garage.Items {
    public class RotatedThing : MonoBehaviour {
        public float RotationTime;
        private Transform _cachedTransform;
        private Vector3 _rotationVec;
        private float _rotTime;

        private void Start() {
            _cachedTransform = gameObject.transform;
            _rotationVec = Vector3.zero;
            _rotTime = RotationTime;
        }

        private void Update() {
            _rotationVec.y += Time.deltaTime/_rotTime * 360;
            // Wrapping keeps the angle from growing without bound.
            if (_rotationVec.y > 360) {
                _rotationVec.y -= 360;
            }
            _cachedTransform.localEulerAngles = _rotationVec;
        }
    }
}
