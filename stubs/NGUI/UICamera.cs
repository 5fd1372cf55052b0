// Stand-in for NGUI's UICamera: a marker for the object that the views are parented under.
using UnityEngine;

public class UICamera : MonoBehaviour
{
}
