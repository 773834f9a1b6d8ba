// Stand-in for NGUI's grid: the width of one cell.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 100f;
}
