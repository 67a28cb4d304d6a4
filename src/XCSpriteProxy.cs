using UnityEngine;

/// <summary>
/// sprite对象，可随时与UI Panel关联
/// </summary>
public class XCSpriteProxy : MonoBehaviour
{
    /// <summary>
    /// Set in the Inspector so other code reaches the sprite through this component.
    /// </summary>
    public SpriteRenderer mainSprite;
}
