using UnityEngine;

/// <summary>
/// Marks a vehicle model of a rival, so AI_Vehicles can find them all.
/// </summary>
public class Car_Trigger : MonoBehaviour
{
}
