// Stand-in for NGUI's UIScrollView: MoveRelative shifts the content.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
    }
}
