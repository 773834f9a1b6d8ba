using UnityEngine;

/// <summary>
/// Marks the glow of a shop pack button, so it can be found and hidden once the pack is bought.
/// </summary>
public class glowTween : MonoBehaviour
{
}
