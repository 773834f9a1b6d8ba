// Stand-in for NGUI's panel: holds the offset of its clipping area.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset { get; set; }
}
