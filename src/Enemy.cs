/*
 * Drives an enemy piece on the tile grid. SetupEnemy copies an EnemyDetail's settings, and Update
 * then runs every frame: it counts down the lifetime and ticks the attack timer. Once movement is
 * allowed, Update starts a coroutine that walks the waypoint list one tile step at a time.
 * MoveValueTowardsTarget breaks each waypoint into unit steps, and each step yields on
 * ProcessFullObjectMove. That method awaits TileMove and any rotation, then checks the tile. The
 * isCurrentlyProcessingWayPoints flag keeps Update from starting a second walk while one is
 * running. Enemies that follow the player overwrite waypoint 0 with the player's tile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MoveableObjectOnTile
{
    /// <summary>
    /// Played at the start of a move step only when the turn has no rotation and this sound is not
    /// already playing on the object's audio source.
    /// </summary>
    public SimpleAudioEvent enemyMovement;

    public AudioEvent enemyDeathAudioEvent;

    public EnemyDetail            enemyDetails;
    /// <summary>
    /// Seconds counted toward enemyDetails.attackTimer; ProcessAttack sets it back to 0 after each
    /// Attack.
    /// </summary>
    protected  float              attackTimePassed;
    protected  float              lifeTimeLeft;
    /// <summary>
    /// Set by TriggerBurst or when the lifetime runs out; it stops further attacks, lifetime
    /// countdown and player kills.
    /// </summary>
    protected  bool               isEnemyDead;
    /// <summary>
    /// Target of the running walk; set back to null when a walk ends, which lets Update restart
    /// from waypoint 0 on looping enemies.
    /// </summary>
    protected  EnemyWayPoint      currentWayPoint;
    /// <summary>
    /// True while ProcessMovementToCurrentWayPoint runs, so ShouldNotAllowMovementUpdate blocks
    /// Update from starting an overlapping walk.
    /// </summary>
    private    bool                 isCurrentlyProcessingWayPoints;


    public virtual void SetupEnemy(EnemyDetail details)
    {
        enemyDetails = details;
        // A lifeDuration of 0 becomes -1, the value ProcessLife treats as never expiring. This
        // writes into the EnemyDetail itself, so the result is the same when one detail sets up
        // several enemies.
        if (enemyDetails.lifeDuration == 0) enemyDetails.lifeDuration = -1f;
        lifeTimeLeft = enemyDetails.lifeDuration;
        // Used as the duration in seconds of every single tile step in TileMove.
        movementSpeedDuration = details.enemySpeed;

        // Seeding the target with the second entry lets the first Update see a target off the
        // current tile and start a walk. The walk itself begins at index 0. With one waypoint or
        // fewer, the target stays null.
        if (enemyDetails.enemyWayPoints.Count > 1)
            currentWayPoint = enemyDetails.enemyWayPoints[1];
    }


    /// <summary>
    /// The enemy is marked dead before anything else, so attacks, lifetime and player collisions
    /// stop at once. The GameObject is destroyed two seconds later, which leaves time for the burst
    /// and the death sound.
    /// </summary>
    public override void TriggerBurst()
    {
        isEnemyDead = true;

        AdvancedSoundManager.Instance.PlayAudioEventOn(enemyDeathAudioEvent, m_gcObjAudioSource, true, 0f);

        base.TriggerBurst();

        Destroy(gameObject, 2f);
    }


    /// <summary>
    /// A dead enemy never respawns the player. Otherwise the enemy type name is passed as the cause
    /// of death, or "UNKNOWN" when no details were set.
    /// </summary>
    public virtual void OnCollideWithPlayer(Player player)
    {
        if (!isEnemyDead)
        {
            if (enemyDetails != null)
                player.Respawn(enemyDetails.enemyType.ToString());
            else
                player.Respawn("UNKNOWN");
        }
    }


    public virtual void Attack()
    {
    }

    public override void SetObjectPositionOn(Tile tile)
    {
        // Centers the enemy on the tile with rotation reset and z fixed at 0.5.
        transform.localRotation = Quaternion.identity;

        CurrentTile = tile;

        Vector3 tilePos = CurrentTile.transform.position;
        tilePos.z = 0.5f;

        transform.position = tilePos;
    }


    /// <summary>
    /// Returns true, which blocks movement, in several cases. A non-follower needs at least two
    /// waypoints, because index 0 alone gives no target to walk to. A follower needs one slot,
    /// because SetWaypointToTargetPlayer writes into index 0. Example: with Count 1, a follower
    /// passes and a non-follower is blocked.
    /// </summary>
    public override bool ShouldNotAllowMovementUpdate()
    {
        if (isCurrentlyProcessingWayPoints) return true;
        
        if (enemyDetails.enemyWayPoints == null) return true;

        if (Singleton<GameBoard>.Instance.player != null)
        {
            if (!Singleton<GameBoard>.Instance.player.HasPlayerStartedMoving) return true;
        }

        if (enemyDetails.enemyWayPoints.Count <= 1 && !enemyDetails.shouldFollowPlayer)
            return true;

        if (enemyDetails.enemyWayPoints.Count <= 0 && enemyDetails.shouldFollowPlayer)
            return true;

        return base.ShouldNotAllowMovementUpdate();
    }
    
    
    public virtual void Update()
    {
        // Lifetime and attacks run every frame, even when movement is blocked below.
        ProcessLife();
        ProcessAttack();

        if (ShouldNotAllowMovementUpdate())
            return;
                
        if (enemyDetails.shouldFollowPlayer) SetWaypointToTargetPlayer();
        
        // StartCoroutine runs the walk up to its first yield right away, so
        // isCurrentlyProcessingWayPoints is already true on the next frame. When a walk has
        // finished and looping is on, the target resets to index 0, and the next frame starts a
        // new walk.
        if (currentWayPoint != null && CurrentTile != Singleton<GameBoard>.Instance.GetTile(currentWayPoint.coordinate.x, currentWayPoint.coordinate.y))
            StartCoroutine(ProcessMovementToCurrentWayPoint());
        else if (currentWayPoint == null && enemyDetails.shouldLoopEnemyMovement) currentWayPoint = enemyDetails.enemyWayPoints[0];
    }


    /// <summary>
    /// By default lifetime end means immediate death; subclasses can delay it, for example to play
    /// an animation first.
    /// </summary>
    public virtual void OnEnemyLifeDurationEnd()
    {
        OnEnemyDeath();
    }

    /// <summary>
    /// Destroys the object at once, unlike TriggerBurst's two-second delay.
    /// </summary>
    public virtual void OnEnemyDeath()
    {
        Destroy(gameObject);
    }

    protected virtual void ProcessAttack()
    {
        if (isEnemyDead) return;
        if (!enemyDetails.canTriggerAttacks) return;
        if (Singleton<GameBoard>.Instance.player == null) return;
        if (Singleton<GameBoard>.Instance.player.IsPlayerRespawning) return;
        if (!Singleton<GameBoard>.Instance.player.HasPlayerStartedMoving) return;

        // The timer only advances while it is below attackTimer. Example: with attackTimer 3,
        // Attack fires once the frame times add up to 3 seconds, and the count restarts from 0.
        // With attackTimer 0 or less this branch never runs, so Attack is never called from here.
        if (attackTimePassed < enemyDetails.attackTimer)
        {
            attackTimePassed += Time.deltaTime;

            if (attackTimePassed >= enemyDetails.attackTimer)
            {
                Attack();
                attackTimePassed = 0f;
            }
        }
    }

    protected virtual void ProcessLife()
    {
        // Each enemy counts down its own copy of lifeDuration, as one EnemyDetail can set up
        // several enemies.
        if (enemyDetails.lifeDuration != -1f && !isEnemyDead)
        {
            lifeTimeLeft -= Time.deltaTime;

            if (lifeTimeLeft <= 0f)
            {
                // The dead flag is set before the callback, so the countdown cannot fire twice
                // when an override does not destroy the object right away.
                isEnemyDead = true;
                OnEnemyLifeDurationEnd();
            }
        }
    }

    protected override IEnumerator TileMove(Tile tileToMoveTo, float duration)
    {
        IsObjectMoving = true;
        // The source tile is freed as the step starts; the destination is only marked busy once
        // the step ends.
        CurrentTile.IsTileBusy = false;

        Vector3 startPos = this.transform.position;
        Vector3 endPos = tileToMoveTo.transform.position;
        
        if (enemyDetails.shouldPointEnemyTowardsTargetWayPoint)
            transform.right = (Vector2)transform.position - (Vector2)tileToMoveTo.transform.position;

        float time = 0f;
        while (time < duration)
        {
            // While the player has not started moving, the step is paused and time does not
            // advance.
            if (!Singleton<GameBoard>.Instance.player.HasPlayerStartedMoving)
            {
                yield return null;
                continue;
            }

            time += Time.deltaTime;

            float t = time / duration;

            // On the last pass t can go past 1; Vector3.Lerp clamps it, so the step ends exactly
            // on endPos.
            this.transform.position = Vector3.Lerp(startPos, endPos, t);

            yield return new WaitForSeconds(.05f);
        }

        // CurrentTile changes only after the step is complete. The walk's arrival check relies on
        // this.
        CurrentTile = tileToMoveTo;
        CurrentTile.IsTileBusy = true;

        IsObjectMoving = false;
    }

    protected override IEnumerator ProcessFullObjectMove(Turn turnDetails)
    {
        if (turnDetails.rotate == null &&
            enemyMovement != null &&
            !enemyMovement.IsAudioSourcePlayingAudioEvent(m_gcObjAudioSource))
            AdvancedSoundManager.Instance.PlayAudioEventOn(enemyMovement, m_gcObjAudioSource, false, 0f);


        IsObjectMakingAMove = true;

        if (turnDetails.move != null)
            yield return TileMove(Singleton<GameBoard>.Instance.GetTile(turnDetails.move.x, turnDetails.move.y), movementSpeedDuration);
        if (turnDetails.rotate != null)
            // Start rotation in the background
            StartCoroutine(RotateObject(turnDetails.rotate.RotationAmount, turnDetails.rotate.Deduction, turnDetails.rotate.Axis, true));

        // Waits for both the tile step and the background rotation to finish, so
        // CheckTileWithEnemy sees the final tile.
        while (IsObjectMoving || isObjectRotating )
        {
            yield return new WaitForEndOfFrame();
        }

        CurrentTile.CheckTileWithEnemy(this);

        IsObjectMakingAMove = false;

        yield return null;
    }


    /// <summary>
    /// Moves value one unit toward target and reports whether it changed. Example: value 2, target
    /// 5 gives 3 and true; value 5, target 5 stays 5 and gives false.
    /// </summary>
    protected bool MoveValueTowardsTarget(ref int value, int target)
    {
        if (value == target) return false;

        if (value < target)
            value += 1;

        else
            value -= 1;

        return true;
    }

    protected virtual void SetWaypointToTargetPlayer()
    {
        if (Singleton<GameBoard>.Instance.player != null)
        {
            if (Singleton<GameBoard>.Instance.player.CurrentTile != null)
            {
                // Only Normal tiles become targets; otherwise the previous target is kept. The new
                // point is also written to index 0 of the shared waypoint list, where the walk
                // coroutine starts.
                if (Singleton<GameBoard>.Instance.player.CurrentTile.tileType == TileType.Normal)
                {
                    var newWayPoint = new EnemyWayPoint(Singleton<GameBoard>.Instance.player.CurrentTile.x,  Singleton<GameBoard>.Instance.player.CurrentTile.y);
                    currentWayPoint = newWayPoint;
                    enemyDetails.enemyWayPoints[0] = newWayPoint;
                }
            }
        }
    }

    private IEnumerator ProcessMovementToCurrentWayPoint()
    {
        isCurrentlyProcessingWayPoints = true;
            
        // Initialize a variable to track the current index of the enemyWayPoints list
        int currentWaypointIndex = 0;

        // Continue looping while there are still waypoints in the list
        while (currentWaypointIndex < enemyDetails.enemyWayPoints.Count)
        {
            // Get the current waypoint
            currentWayPoint = enemyDetails.enemyWayPoints[currentWaypointIndex];
                
            // Start from the current tile and reset the reached flag
            EnemyWayPoint currentPoint = new EnemyWayPoint(CurrentTile.x, CurrentTile.y);
            // The flag is set once CurrentTile matches the waypoint, checked after each round of
            // steps.
            bool reachedWayPoint = false;
                
            while (!reachedWayPoint)
            {
                int x = currentPoint.coordinate.x;
                int y = currentPoint.coordinate.y;

                // Check if we need to move horizontally
                if (MoveValueTowardsTarget(ref x, currentWayPoint.coordinate.x))
                {
                    currentPoint.coordinate.x = x;

                    // With diagonal movement, an x step is not taken on its own unless y already
                    // matches. The x change then rides along with the y step below, so one move
                    // covers both axes. Example: from (0,0) to (2,2), the moves are (1,1) then
                    // (2,2). Without diagonal movement they are (1,0), (1,1), (2,1), (2,2).
                    if (!enemyDetails.canMoveDiagonally || (enemyDetails.canMoveDiagonally && y == currentWayPoint.coordinate.y))
                        yield return ProcessFullObjectMove(new Turn(currentPoint.coordinate.x, currentPoint.coordinate.y, RotationType.NoRotation));
                }

                // Check if we need to move vertically
                if (MoveValueTowardsTarget(ref y, currentWayPoint.coordinate.y))
                {
                    currentPoint.coordinate.y = y;

                    // Process moving to the current tile using the object's movement processing method
                    yield return ProcessFullObjectMove(new Turn(currentPoint.coordinate.x, currentPoint.coordinate.y, RotationType.NoRotation));
                }

                // After moving horizontally and vertically, check if the current point is at the designated waypoint
                if (CurrentTile.x == currentWayPoint.coordinate.x && CurrentTile.y == currentWayPoint.coordinate.y)
                {
                    // End the while loop to move to the next waypoint
                    reachedWayPoint = true;
                }
            }

            // Increment the current waypoint index to move to the next waypoint in the list
            currentWaypointIndex++;
        }
            
        // A null target tells Update the walk is finished, so a looping enemy restarts from
        // waypoint 0.
        currentWayPoint = null;
        isCurrentlyProcessingWayPoints = false;
    }
}
