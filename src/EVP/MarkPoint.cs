/*
 * A plain data holder for one mark point: an intensity, an int index, a position, a normal, a
 * tangent and two further positions.
 */
namespace EVP
{
    using UnityEngine;

    public class MarkPoint
    {
        public float intensity = 0;
        public int lastIndex;
        public Vector3 pos = Vector3.zero;
        public Vector3 normal = Vector3.zero;
        public Vector4 tangent = Vector4.zero;
        public Vector3 posl = Vector3.zero;
        public Vector3 posr = Vector3.zero;
    }
}
