using UnityEngine;

/// <summary>
/// Marks the sun direction of the player's car scene; nothing reads it.
/// </summary>
public class SunDirectionScript : MonoBehaviour
{
}
