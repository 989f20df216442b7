using UnityEngine;

/// <summary>
/// Blur image effect on the canvas camera; GameController only switches it on and off.
/// </summary>
public class BlurBehind : MonoBehaviour
{
}
