using UnityEngine;

/// <summary>
/// The player's look control.
/// </summary>
public class MouseLook : MonoBehaviour
{
}
