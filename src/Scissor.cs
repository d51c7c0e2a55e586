/*
 * Freezes its animator and skips the whole Enemy update, timers included, until the player starts
 * moving.
 */
using UnityEngine;

public class Scissor : Enemy
{
    [SerializeField] Animator scissorAnimator;
    
    public override void Update()
    {
        if (Singleton<GameBoard>.Instance.player != null && !Singleton<GameBoard>.Instance.player.HasPlayerStartedMoving)
        {
            scissorAnimator.enabled = false;
            return;
        }

        scissorAnimator.enabled = true;
        
        base.Update();
    }
}
