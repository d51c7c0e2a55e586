/*
 * Runs the spade boss. On each Update it slides toward the player's height, revives any inactive
 * crossbows in the scene and hands attack timing to the base Enemy logic. Damage lowers its health
 * and the health bar. At zero, TriggerBurst marks it dead and destroys it two seconds later, and
 * OnDestroy then retracts ground spikes and notifies the crossbows.
 */
using System;
using UnityEngine;

public class SpadeBoss : Enemy
{
    public UnityEngine.Object ballAmmoPrefab;

    public Transform straightShotTransform;
    public Transform fortyFiveUpShotTransform;
    public Transform fortyFiveDownShotTransform;

    public AudioEvent spadeBossShotAudioEvent;

    #region Boss Info
    private const float maxHealth = 100f;
    private float bossHealth = maxHealth;
    #endregion

    Vector3 currentTrackedPlayerPos;
    private int numberOfDestroyedCrossbowsInScene;
    /// <summary>
    /// The array holds three null slots until FindCrossbowsInScene replaces it half a second after
    /// Awake; the loops skip null entries in the meantime.
    /// </summary>
    Crossbow[] crossbowsInTheScene = new Crossbow[3];

    void Awake()
    {
        Singleton<UIManager>.Instance.SetupBossHealthBar("The Spade of Spades");
        Invoke("FindCrossbowsInScene", 0.5f);
    }

    void FindCrossbowsInScene()
    {
        crossbowsInTheScene = FindObjectsOfType<Crossbow>();
    }

    public override void SetObjectPositionOn(Tile tile)
    {
        base.SetObjectPositionOn(tile);

        // Each placement turns the boss to -90 degrees on z, after the base positioning has run.
        transform.localRotation = Quaternion.Euler(0, 0, -90);
    }

    /// <summary>
    /// One projectile leaves from each of the three shot transforms, and the sound plays before the
    /// first two.
    /// </summary>
    public override void Attack()
    {
        AdvancedSoundManager.Instance.PlayAudioEventOn(spadeBossShotAudioEvent, m_gcObjAudioSource);
        GameObject tempArrow = Instantiate(ballAmmoPrefab, straightShotTransform.position, straightShotTransform.rotation) as GameObject;
        tempArrow.GetComponent<Arrow>().TriggerShot();

        AdvancedSoundManager.Instance.PlayAudioEventOn(spadeBossShotAudioEvent, m_gcObjAudioSource);
        tempArrow = Instantiate(ballAmmoPrefab, fortyFiveUpShotTransform.position, fortyFiveUpShotTransform.rotation) as GameObject;
        tempArrow.GetComponent<Arrow>().TriggerShot();

        tempArrow = Instantiate(ballAmmoPrefab, fortyFiveDownShotTransform.position, fortyFiveDownShotTransform.rotation) as GameObject;
        tempArrow.GetComponent<Arrow>().TriggerShot();
    }

    public void TakeDamage(float damage)
    {
        bossHealth -= damage;
        // The bar gets the remaining fraction; for example, 25 damage from full health sends 75 /
        // 100 = 0.75.
        Singleton<UIManager>.Instance.UpdateBossHealthBar(bossHealth / maxHealth);

        if (bossHealth <= 0)
        {
            TriggerBurst();
        }
    }

    public override void TriggerBurst()
    {
        // Set first so that OnDestroy, which runs after the two-second Destroy, calls
        // OnEnemyDeath.
        isEnemyDead = true;
        AdvancedSoundManager.Instance.PlayAudioEventOn(enemyDeathAudioEvent, m_gcObjAudioSource);
        PersistentSingleton<AchievementsManager>.Instance.UnlockAchievement(AchievementEnum.DEFEAT_SPADE_BOSS);
        Singleton<UIManager>.Instance.DisableBossHealthBar();

        base.TriggerBurst();

        Destroy(gameObject, 2f);
    }

    void OnDestroy()
    {
        // Only a killed boss runs the death cleanup; if the boss is destroyed while alive, for
        // example by a scene change, the cleanup is skipped.
        if(isEnemyDead)
        {
            OnEnemyDeath();
        }
    }

    public override void OnEnemyDeath()
    {
        GroundSpikes[] allGroundSpikes = FindObjectsOfType<GroundSpikes>();
        for (int groundSpikesIndex = 0; groundSpikesIndex < allGroundSpikes.Length; groundSpikesIndex++)
        {
            allGroundSpikes[groundSpikesIndex].ForceRetracted();
        }

        // Each inactive crossbow is told the boss died, which mirrors the revive calls
        // ProcessAttack makes while the boss is alive.
        for (int i = 0; i < crossbowsInTheScene.Length; i++)
        {
            if (crossbowsInTheScene[i] != null && !crossbowsInTheScene[i].gameObject.activeSelf)
            {
                crossbowsInTheScene[i].CancelReenableCrossbowBecauseOfSpadeBossDeath();
            }
        }

        base.OnEnemyDeath();
    }

    

	public override void Update ()
	{
        ProcessMovement();
        ProcessAttack();
        // Its result is discarded here.
        ShouldNotAllowMovementUpdate();
    }

    protected override void ProcessAttack()
    {
        // Nothing is revived or fired while the boss is dead or while the pause menu shows.
        if (isEnemyDead || Singleton<UIManager>.Instance.pauseUI.activeSelf)
        {
            return;
        }

        for (int i = 0; i < crossbowsInTheScene.Length; i++)
        {
            if (crossbowsInTheScene[i] != null && !crossbowsInTheScene[i].gameObject.activeSelf)
            {
                crossbowsInTheScene[i].TriggerReenableCrossbowForSpadeBoss();
            }
        }

        base.ProcessAttack();
    }

    public void ProcessMovement()
    {
        if (Singleton<GameBoard>.Instance.player != null && !Singleton<UIManager>.Instance.pauseUI.activeSelf)
        {
            Vector3 playerPos = transform.position;
            playerPos.y = Singleton<GameBoard>.Instance.player.transform.position.y;
            // Only y follows the player, at 0.0125 units per frame with no deltaTime scaling, so
            // the speed depends on the frame rate.
            transform.position = Vector3.MoveTowards(transform.position, playerPos, 0.0125f);
        }
    }
}
