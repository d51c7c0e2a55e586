/*
 * Starts a burn-out animation when its lifetime ends; an animation event later frees the tile and
 * destroys the ember.
 */
using UnityEngine;

public class FireEmber : Enemy
{
    public Animator fireEmberAnimator;
    
    public override void OnEnemyLifeDurationEnd()
    {
        fireEmberAnimator.SetTrigger("StartBurnOut");
    }

    public void AnimationEventTriggerDeath()
    {
        OnEnemyDeath();
    }

    public override void OnEnemyDeath()
    {
        if (CurrentTile != null)
        CurrentTile.IsTileBusy = false;
        base.OnEnemyDeath();
    }
}
