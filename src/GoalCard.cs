using UnityEngine;

/// <summary>
/// Goal card.
/// </summary>
public class GoalCard : Card
{
    /// <summary>
    /// Sets the card image.
    /// </summary>
    protected override void SetCardImage()
    {
        base.SetCardImage();

        Color color = spriteRenderer.color;
        // Half transparency marks the goal card. It runs after the base image is set and fails if
        // spriteRenderer is null, unlike the base.
        color.a = 0.5f;
        spriteRenderer.color = color;
    }
}
