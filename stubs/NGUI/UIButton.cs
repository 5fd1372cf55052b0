// Stand-in for NGUI's UIButton: a marker.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}
