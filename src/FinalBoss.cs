/*
 * Runs a free-moving boss that drifts toward the player and turns its up axis toward the player's
 * tile. Each time the attack timer runs out, it fires four Arrow projectiles from four shot
 * points. After two volleys, the next attack is a dash along transform.up instead. The dash ends
 * when the boss leaves a fixed rectangle; the volley count then resets, and half a second later
 * normal attacks resume. Laser hits go through HurtByLaser, which takes a quarter of health and
 * enables the crossbows at half health. At zero health the boss bursts and a card spawns on tile
 * (2,6).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinalBoss : Enemy
{
    /// <summary>
    /// During a dash, transform.up times dashDistance times dashSpeed gives a speed of 60 units per
    /// second.
    /// </summary>
    private float dashDistance = 10f;
    private float dashStoppingSpeed = 0.1f;
    private float currentDashTime = 0.4f;
    private float dashSpeed = 6f;
    /// <summary>
    /// A dash stops once the position reaches or passes any edge of this rectangle.
    /// </summary>
    private float minX = -5;
    private float maxX = 5;
    private float minY = -3;
    private float maxY = 3;
    /// <summary>
    /// Each laser hit removes 25, so four hits defeat the boss.
    /// </summary>
    private float bossHealth = 100;
    private float maxHealth = 100;
    public bool IsDashing { get; set;}

    public bool isTimeToStopDash { get; set; }

    public SimpleAudioEvent finalBossShot;
    public SimpleAudioEvent finalBossDash;

    public UnityEngine.Object minusOneCard;
    public UnityEngine.Object ballAmmoPrefab;

    public Transform upShotTransform;
    public Transform downShotTransform;
    public Transform leftShotTransform;
    public Transform rightShotTransform;
    
    /// <summary>
    /// FindCrossbowsInScene replaces this with every Crossbow in the scene; it must run before
    /// EnableCrossbows.
    /// </summary>
    private Crossbow[] crossbowsInTheScene = new Crossbow[3];

    public bool DidEnableCrossbows { get; set; }
    
    /// <summary>
    /// Volleys fired since the last dash; a value of 2 turns the next attack into a dash.
    /// </summary>
    private int shootingCounter = 0;

    /// <summary>
    /// True from a laser hit until the blink coroutine ends about one second later; no damage is
    /// taken during that time.
    /// </summary>
    public bool wasRecentlyHit;

    private const float maxDashTime = 0.4f;

    private void Awake()
    {
        // The boss health bar is set up as soon as the boss exists.
        Singleton<UIManager>.Instance.SetupBossHealthBar("The Bad Hand");
    }

    public void FindCrossbowsInScene()
    {
        // Every crossbow found is hidden until health drops to half. The boss is also turned 180
        // degrees around z.
        crossbowsInTheScene =  FindObjectsOfType<Crossbow>();

        for (int i = 0; i < crossbowsInTheScene.Length; i++)
        {
            crossbowsInTheScene[i].gameObject.SetActive(false);
        }

        this.transform.localRotation = Quaternion.Euler(new Vector3(0,0,180));
    }

    private void EnableCrossbows()
    {
        // Runs only once, guarded by DidEnableCrossbows.
        if (!DidEnableCrossbows)
        {
            DidEnableCrossbows = true;
            
            for (int i = 0; i < crossbowsInTheScene.Length; i++)
            {
                crossbowsInTheScene[i].gameObject.SetActive(true);
            }
        }
    }

    public void HideAllLasers()
    {
        foreach (Laser laser in FindObjectsOfType<Laser>())
        {
            laser.ForceLaserToStop();
        }
    }

    public void PerformDash()
    {
        currentDashTime = 0f;
        IsDashing = true;
    }

    protected override void ProcessAttack()
    {


        if (Singleton<GameBoard>.Instance.player.CurrentTile != null)
            this.transform.up = Vector3.MoveTowards(this.transform.up, (Vector2)Singleton<GameBoard>.Instance.player.CurrentTile.transform.position - (Vector2)this.transform.position, 0.09f);
        
        // PROCESS THE ATTACK IN THE BASE CODE
        base.ProcessAttack();
    }
    
    public override void Attack()
    {
        // Pattern: the counter goes 0 to 1 to 2 on two volleys. The third attack dashes and
        // returns without counting, and ProcessDash sets the counter back to 0.
        if (shootingCounter >= 2)
        {
            
            AdvancedSoundManager.Instance.PlayAudioEventOn(finalBossDash, m_gcObjAudioSource, true, 0f);
            
            PerformDash();
            
            return;
        }
        
            AdvancedSoundManager.Instance.PlayAudioEventOn(finalBossShot, m_gcObjAudioSource, true, 0f);
            
            var arrowShotUp = Instantiate(ballAmmoPrefab, upShotTransform.position, upShotTransform.rotation) as GameObject;
            arrowShotUp.GetComponent<Arrow>().TriggerShot();

            var arrowShotDown = Instantiate(ballAmmoPrefab, downShotTransform.position, downShotTransform.rotation) as GameObject;
            arrowShotDown.GetComponent<Arrow>().TriggerShot();

            var arrowShotLeft = Instantiate(ballAmmoPrefab, leftShotTransform.position, leftShotTransform.rotation) as GameObject;
            arrowShotLeft.GetComponent<Arrow>().TriggerShot();

            var arrowShotRight = Instantiate(ballAmmoPrefab, rightShotTransform.position, rightShotTransform.rotation) as GameObject;
            arrowShotRight.GetComponent<Arrow>().TriggerShot();

            shootingCounter++;
    }
    
    public override void Update()
    {
        if (Singleton<UIManager>.Instance.pauseUI.activeSelf) return;
        if (ShouldNotAllowMovementUpdate()) return;

        ProcessMovement();
        
        // While dashing, the attack timer does not advance.
        if (!IsDashing) ProcessAttack();
        else ProcessDash();
    }
    
    /// <summary>
    /// Ignores the waypoint rules; only the game-over screen and the player's first move gate the
    /// boss.
    /// </summary>
    public override bool ShouldNotAllowMovementUpdate()
    {
        if (Singleton<UIManager>.Instance.gameOverUI.gameObject.activeSelf) return true;
        if (Singleton<GameBoard>.Instance.player != null)
        {
            if (!Singleton<GameBoard>.Instance.player.HasPlayerStartedMoving) return true;
        }

        return false;
    }

    public void HurtByLaser()
    {
        if (!wasRecentlyHit)
        {
            wasRecentlyHit = true;
            // Example: 100 to 75, 50, 25, 0. The health bar receives 0.75, 0.5, 0.25 and 0, and
            // the crossbows turn on at 50.
            bossHealth -= 25;
            Singleton<UIManager>.Instance.UpdateBossHealthBar(bossHealth / maxHealth);
            
            if (bossHealth <= 50 && !DidEnableCrossbows)
            {
                EnableCrossbows();
            }

            if (bossHealth > 0)
            {
                StopCoroutine("BlinkEnemySprite");
                StartCoroutine(BlinkEnemySprite());
            }
            else
            {
                // The burst schedules the object's destruction in two seconds. The OnEnemyDeath
                // override does not destroy it, so the burst plays out.
                TriggerBurst();
                OnEnemyDeath();
            }
        }
    }

    /// <summary>
    /// Blinks red three times over about one second, then allows the next hit.
    /// </summary>
    private IEnumerator BlinkEnemySprite()
    {
        spriteRenderer.color = Color.red;
        yield return new WaitForSeconds(.2f);
        spriteRenderer.color = Color.white;
        yield return new WaitForSeconds(.2f);
        spriteRenderer.color = Color.red;
        yield return new WaitForSeconds(.2f);
        spriteRenderer.color = Color.white;
        yield return new WaitForSeconds(.2f);
        spriteRenderer.color = Color.red;
        yield return new WaitForSeconds(.2f);
        spriteRenderer.color = Color.white;
        wasRecentlyHit = false;
    }

    public override void OnEnemyDeath()
    {
        Singleton<UIManager>.Instance.DisableBossHealthBar();
        SpawnMinusOneCard();
        GameStats.Instance.DidDefeatFinalBoss = true;
        PersistentSingleton<AchievementsManager>.Instance.UnlockAchievement(AchievementEnum.DEFEAT_FINAL_BOSS);
    }

    private void SpawnMinusOneCard()
    {
        // Spawns the card on the fixed tile (2,6) and registers it as that tile's object only if
        // it has a BaseCard.
        var minusOneCardObj = Singleton<GameBoard>.Instance.GetTile(2, 6).SpawnPrefabOnTile(minusOneCard);
        
        if (minusOneCardObj.GetComponent<BaseCard>())
            Singleton<GameBoard>.Instance.GetTile(2, 6).OBJOnTile = minusOneCardObj.GetComponent<BaseCard>();
    }
    private void ProcessDash()
    {
        if (!isTimeToStopDash)
        {
            // Calculate the dash direction and distance
            Vector3 dashDirection = transform.up * dashDistance;
            currentDashTime += dashStoppingSpeed;

            // Move the boss object by the dash direction in a straight line from its current position
            Vector3 newPosition = transform.position;
            // Moves along the boss's facing at a speed scaled by the frame time.
            newPosition += dashDirection * Time.deltaTime * dashSpeed;
            transform.position = newPosition;
            
            // Check for collisions with the edges of the screen during the dash
            if (transform.position.x <= minX || transform.position.x >= maxX ||
                transform.position.y <= minY || transform.position.y >= maxY)
            {
                isTimeToStopDash = true;
            }
        }
        else
        {
            // The counter works as a one-shot guard: the first frame after stopping resets it and
            // schedules StopDash. The frames after that return here until StopDash runs.
            if (shootingCounter == 0) return;
            
            shootingCounter = 0;
            Invoke("StopDash", .5f);
        }
    }

    private void StopDash()
    {
        // Clears both flags, so the next ProcessDash starts a fresh dash and Update goes back to
        // attacking.
        IsDashing = false;
        isTimeToStopDash = false;
    }

    public void ProcessMovement()
    {

        if (Singleton<GameBoard>.Instance.player != null)
        {
            if (IsDashing) return;
            
            // Moves at most 0.01 units toward the player's transform per call; skipped while
            // dashing.
            this.transform.position = Vector3.MoveTowards(this.transform.position,
                Singleton<GameBoard>.Instance.player.transform.position, 0.01f);
        }
    }
}
