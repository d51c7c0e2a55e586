/*
 * Drives one emitter of a laser beam aimed at a connected tile, drawn as a two-point LineRenderer.
 * SetConnectedTile picks the beam axis and the sprite's facing. With attackTimer 0 or less the
 * beam stays on; otherwise each timer expiry turns it on for one second. While on, Update
 * linecasts to the connected tile every frame and shortens the drawn beam to the first hit. A
 * player in the beam is respawned. The final boss is hurt only when the first switch that shares
 * this tile's x or y is on.
 */
using System.Collections.Generic;
using UnityEngine;

public class Laser : Enemy
{
    public Sprite laserDirectionBlock;
    public Sprite laserEndBlock;
    public LayerMask laserLayerMask;

    public Tile connectedTile;
    public LineRenderer laserRenderer;

    private Ray2D laserRay;
    private RaycastHit2D laserHitRay;
    private Vector3 newLaserPosition;
    private bool shouldForceXPos;
    /// <summary>
    /// Gates the Linecast in Update.
    /// </summary>
    private bool isLaserEnabled;
    public bool ShouldForceLaserToStop { get; set; }


    public override void SetupEnemy(EnemyDetail details)
    {
        base.SetupEnemy(details);
    }

    protected override void ProcessAttack()
    {
        if (isEnemyDead) return;
        if (!enemyDetails.canTriggerAttacks) return;
        if (Singleton<GameBoard>.Instance.player == null) return;
        if (Singleton<GameBoard>.Instance.player.IsPlayerRespawning) return;
        if (!Singleton<GameBoard>.Instance.player.HasPlayerStartedMoving) return;
        if (ShouldForceLaserToStop) return;
        
        // Unlike Enemy, this does not reset the timer after Attack. The timer stays at or above
        // attackTimer, so Attack cannot fire again until DisableLaser resets it one second later.
        if (attackTimePassed < enemyDetails.attackTimer)
        {
            attackTimePassed += Time.deltaTime;

            if (attackTimePassed >= enemyDetails.attackTimer)
            {
                Attack();
            }
        }
    }

    public void DisableShouldForceLaserToStop()
    {
        ShouldForceLaserToStop = false;
        EnableLaser();
    }

    public void ForceLaserToStop()
    {
        ShouldForceLaserToStop = true;
        DisableLaser();
    }

    public override void Attack()
    {
        m_gcObjAudioSource.Play();
        EnableLaser();
        base.Attack();
        // After one second the beam turns off and the attack countdown restarts.
        Invoke("DisableLaser", 1f);

    }

    public void SetConnectedTile(Vector2 tileToConnectTo)
    {
        // The vector's components are truncated to ints to give grid coordinates.
        connectedTile = Singleton<GameBoard>.Instance.GetTile((int)tileToConnectTo.x, (int)tileToConnectTo.y);

        // True when the connected tile shares this block's world x, so only the y end of the beam
        // moves on a hit.
        if (connectedTile.transform.position.x == this.transform.position.x)
        {
            shouldForceXPos = true;
        }
        else
        {
            shouldForceXPos = false;
        }

        SetLaserDirectionBlock(connectedTile);

        // With no attack timer the beam is on all the time unless it has been forced off.
        if (enemyDetails.attackTimer <= 0 && !ShouldForceLaserToStop)
            EnableLaser();
        else
            DisableLaser();
    }

    private void SetLaserDirectionBlock(Tile tileConnectedTo)
    {
        spriteRenderer.sprite = laserDirectionBlock;

        if (shouldForceXPos)
        {
            transform.localRotation = Quaternion.Euler(0, 0, 90);

            if (tileConnectedTo.x > CurrentTile.x)
                spriteRenderer.flipX = true;
            else
                spriteRenderer.flipX = false;
        }
        else
        {
            // Flip the sprite based on the y position of the connected tile
            if (tileConnectedTo.y < CurrentTile.y)
                spriteRenderer.flipX = true;
            else
                spriteRenderer.flipX = false;
        }
    }

    public void SetAsEndingBlock()
    {
        spriteRenderer.sprite = laserEndBlock;
    }

    public void EnableLaser()
    {
        isLaserEnabled = true;
        laserRenderer.positionCount = 2;
        laserRenderer.SetPosition(0, transform.position);
        // Needs connectedTile, so SetConnectedTile must run first.
        laserRenderer.SetPosition(1, connectedTile.transform.position);
    }

    public void DisableLaser()
    {
        isLaserEnabled = false;
        m_gcObjAudioSource.Stop();
        laserRenderer.positionCount = 0;
        // Resetting the timer makes the next flash wait a full attackTimer.
        if (attackTimePassed > 0) attackTimePassed = 0;
    }

    public override void Update()
    {
        // Runs first, so an Attack in this frame has already turned the beam on before the
        // linecast.
        base.Update();

        if (connectedTile == null) return;
        if (!isLaserEnabled) return;

        laserHitRay = Physics2D.Linecast(transform.position, connectedTile.transform.position, laserLayerMask);

        if (laserHitRay)
        {
            newLaserPosition = laserRenderer.GetPosition(1);

            if (shouldForceXPos)
                newLaserPosition.y = laserHitRay.collider.gameObject.transform.position.y;
            else
                newLaserPosition.x = laserHitRay.collider.gameObject.transform.position.x;


            laserRenderer.SetPosition(1, newLaserPosition);

            // Check if player
            if (laserHitRay.collider.gameObject.CompareTag("Player"))
            {
                laserHitRay.collider.gameObject.GetComponent<Player>().Respawn("DEATH BY LASER");
            }
            // Check if final boss
            else if (laserHitRay.collider.gameObject.name.Contains("FinalBoss"))
            {
                List<Switch> allSwitches = new List<Switch>(FindObjectsOfType<Switch>());
                // Takes the first switch whose tile shares this laser's x or y.
                var connectedSwitch = allSwitches.Find(x => x.CurrentTile.x == CurrentTile.x || x.CurrentTile.y == CurrentTile.y);

                if (connectedSwitch.IsSwitchOn)
                {
                    var finalBoss = laserHitRay.collider.gameObject.GetComponent<FinalBoss>();
                    // Checking wasRecentlyHit keeps a beam that stays on the boss from hurting it
                    // every frame.
                    if (finalBoss != null && !finalBoss.wasRecentlyHit)
                    {
                        finalBoss.HurtByLaser();
                        connectedSwitch.CancelOnDisableLaser();
                        connectedSwitch.BrieflyShowLaser();
                    }
                }
            }
        }
    }
}
