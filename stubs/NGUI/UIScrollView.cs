// Stand-in for NGUI's scroll view: the game places its content itself; there is no drag momentum to settle.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    // NGUI stops the scroll's momentum and settles the content here; with no dragging in this
    // player nothing moves, so the position the caller set stays.
    public void ResetPosition()
    {
    }
}
