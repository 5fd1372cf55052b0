// Stand-in for the MoveObject tweening helper: coroutines that move a transform to a position or
// turn it to euler angles, a step each frame, ending exactly at the target.
using System.Collections;
using UnityEngine;

public class MoveObject
{
    public enum MoveType { Time, Speed }

    public static MoveObject use = new MoveObject();

    public IEnumerator TranslateTo(Transform thisTransform, Vector3 endPos, float value, MoveType moveType)
    {
        Vector3 startPos = thisTransform.position;
        float time = moveType == MoveType.Time ? value : Vector3.Distance(startPos, endPos) / value;
        for (float t = Time.deltaTime / time; t < 1f; t += Time.deltaTime / time)
        {
            thisTransform.position = Vector3.Lerp(startPos, endPos, t);
            yield return null;
        }
        thisTransform.position = endPos;
    }

    public IEnumerator Rotation(Transform thisTransform, Vector3 degrees, float time)
    {
        Quaternion startRotation = thisTransform.rotation;
        Quaternion endRotation = Quaternion.Euler(degrees);
        for (float t = Time.deltaTime / time; t < 1f; t += Time.deltaTime / time)
        {
            thisTransform.rotation = Quaternion.Slerp(startRotation, endRotation, t);
            yield return null;
        }
        thisTransform.rotation = endRotation;
    }
}
