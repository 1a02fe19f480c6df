using UnityEngine;

/// <summary>
/// Moves a character around its wanderer's center.
/// </summary>
public class WandererBehaviour : MonoBehaviour
{
}
