/*
 * Runs a spike trap that attacks on the base Enemy timer. Each attack plays the extend animation,
 * and FinishAttack marks the spikes extended after 0.6 s. The spikes retract at 1.6 s, and
 * IsAttacking clears at 2.1 s. The player is respawned on contact only while AreSpikesExtended is
 * true. An attackTimer of 0 leaves the spikes extended for good. ForceRetracted pulls them in and
 * turns off all later attacks.
 */
using System.Collections;
using UnityEngine;

public class GroundSpikes : Enemy
{
    public bool AreSpikesExtended;

    public bool IsAttacking;

    public Animator spikesAnimator;

    public AudioEvent spikeAttackSFX;
    public AudioEvent spikeRetractSFX;

    /// <summary>
    /// Nothing in this class clears it, so once it is set, Attack and ProcessAttack stay off.
    /// </summary>
    private bool forceRetracted = false;

    public void ForcePermanentAttack()
    {
        if (!AreSpikesExtended)
        {
            AdvancedSoundManager.Instance.PlayAudioEventOn(spikeAttackSFX, m_gcObjAudioSource, false, 0f);
            spikesAnimator.SetTrigger("TriggerSpikes");
            AreSpikesExtended = true;
        }
    }

    public void ForceRetracted()
    {
        forceRetracted = true;
        if (AreSpikesExtended || IsAttacking)
        {
            AdvancedSoundManager.Instance.PlayAudioEventOn(spikeRetractSFX, m_gcObjAudioSource, false, 0f);
            CancelAttack();
            spikesAnimator.SetTrigger("RetractSpikes");
            AreSpikesExtended = false;
        }
    }

    private void CancelAttack()
    {
        IsAttacking = false;
        // StopAllCoroutines stops every coroutine on this component, including a running
        // FinishAttack.
        StopAllCoroutines();
    }

    public override void SetupEnemy(EnemyDetail details)
    {
        base.SetupEnemy(details);
        // With attackTimer 0 the base timer never fires, so the spikes are extended once and stay
        // extended.
        if (details.attackTimer == 0) ForcePermanentAttack();
    }

    public override void Attack()
    {
        if (!forceRetracted)
        {
            AdvancedSoundManager.Instance.PlayAudioEventOn(spikeAttackSFX, m_gcObjAudioSource, false, 0f);
            spikesAnimator.SetTrigger("TriggerSpikes");
            StartCoroutine(FinishAttack());
            base.Attack();
        }
    }
    
    
    public override void OnCollideWithPlayer(Player player)
    {
         if (AreSpikesExtended)
             base.OnCollideWithPlayer(player);
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        // Runs every physics step while the player overlaps, so a player standing on retracted
        // spikes is hit as soon as they extend.
        if (collision.gameObject.CompareTag("Player"))
        {
            OnCollideWithPlayer(collision.gameObject.GetComponent<Player>());
        }
    }

    protected override void ProcessAttack()
    {
        // The timer only counts while the spikes are fully down, so the next countdown starts
        // after a retract ends.
        if (!AreSpikesExtended && !IsAttacking && !forceRetracted)
        {
            base.ProcessAttack();
        }
    }

    private IEnumerator FinishAttack()
    {
        IsAttacking = true;

        yield return new WaitForSeconds(.6f);

        AreSpikesExtended = true;

        yield return new WaitForSeconds(1f);

        AdvancedSoundManager.Instance.PlayAudioEventOn(spikeRetractSFX, m_gcObjAudioSource, false, 0f);
        spikesAnimator.SetTrigger("RetractSpikes");
        
        yield return new WaitForSeconds(.5f);

        AreSpikesExtended = false;

        IsAttacking = false;
    }
}
