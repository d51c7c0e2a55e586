/*
 * Runs a boss whose tile steps move a fixed distance every 0.05 s instead of over a set duration.
 * That distance grows with its distance from the player, so it closes in fast when far away and
 * slows when near. Touching a collider whose GameObject name contains "Fire" starts a one-second
 * fade to red. After the fade it unlocks an achievement, stops its audio and bursts; IsBurning
 * makes sure this happens only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeartBoss : Buzzsaw
{
    public bool IsBurning { get; set; } = false;

    private Color startColor;
    
    private float colorDuration = 1f;
    private Color endColor = new Color(1, 0, 0, 1);

    /// <summary>
    /// Per-tick step distances in world units, passed to TileMove as maxMoveDistance.
    /// </summary>
    private float maxSpeed = .085f;
    private float minSpeed = .03f;

    /// <summary>
    /// Distances to the player below minDistance use minSpeed, distances above maxDistance use
    /// maxSpeed, and values between are interpolated.
    /// </summary>
    private float maxDistance = 8f;
    private float minDistance = 1f;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name.Contains("Fire"))
        {
            if (!IsBurning)
            {
                IsBurning = true;
                StartCoroutine(TriggerBurn());
            }
        }
    }

    protected override IEnumerator TileMove(Tile tileToMoveTo, float maxMoveDistance)
    {
        IsObjectMoving = true;
        CurrentTile.IsTileBusy = false;

        Vector3 startPos = this.transform.position;
        Vector3 endPos = tileToMoveTo.transform.position;
        
        if (enemyDetails.shouldPointEnemyTowardsTargetWayPoint)
            transform.right = (Vector2)this.transform.position - (Vector2)tileToMoveTo.transform.position;

        float time = 0f;
        // Vector3.MoveTowards lands exactly on the target when it is within range, so this
        // equality check does end the loop. Example: at 0.085 per 0.05 s tick, the boss covers
        // about 1.7 units per second.
        while (this.transform.position != endPos)
        {
            if (!Singleton<GameBoard>.Instance.player.HasPlayerStartedMoving)
            {
                yield return null;
                continue;
            }

            time += Time.deltaTime;

            this.transform.position = Vector3.MoveTowards(transform.position, endPos, maxMoveDistance);

            yield return new WaitForSeconds(.05f);
        }

        CurrentTile = tileToMoveTo;
        CurrentTile.IsTileBusy = true;

        IsObjectMoving = false;
    }

    protected override IEnumerator ProcessFullObjectMove(Turn turnDetails)
    {
        if (turnDetails.rotate == null && enemyMovement != null && !enemyMovement.IsAudioSourcePlayingAudioEvent(m_gcObjAudioSource))
            AdvancedSoundManager.Instance.PlayAudioEventOn(enemyMovement, m_gcObjAudioSource, false, 0f);


        IsObjectMakingAMove = true;

        if (turnDetails.move != null)
            yield return TileMove(Singleton<GameBoard>.Instance.GetTile(turnDetails.move.x, turnDetails.move.y), GetMovementSpeed());
        if (turnDetails.rotate != null)
            // Start rotation in the background
            StartCoroutine(RotateObject(turnDetails.rotate.RotationAmount, turnDetails.rotate.Deduction, turnDetails.rotate.Axis, true));

        while (IsObjectMoving || isObjectRotating)
        {
            yield return new WaitForEndOfFrame();
        }

        CurrentTile.CheckTileWithEnemy(this);

        IsObjectMakingAMove = false;

        yield return null;
    }

    private float GetMovementSpeed()
    {
        // Get dynamic player position
        if (Singleton<GameBoard>.Instance.player != null)
        {
            // Calculate the distance from the heart boss to the player
            float distanceToPlayer = Vector3.Distance(Singleton<GameBoard>.Instance.player.transform.position, this.transform.position);

            if (distanceToPlayer > maxDistance)
            {
                return maxSpeed;
            }
            else if (distanceToPlayer < minDistance)
            {
                return minSpeed;
            }
            else
            {
                // Linearly interpolate the speed based on the distance between min and max distance
                float t = (distanceToPlayer - minDistance) / (maxDistance - minDistance);
                float maxMinSpeedDifference = maxSpeed - minSpeed;
                return t * maxMinSpeedDifference + minSpeed;
            }
        }

        // Default to the movement speed duration
        return movementSpeedDuration;
    }

    private IEnumerator TriggerBurn()
    {
        float timer = 0;
        startColor = spriteRenderer.color;
        
        // Fades from the current sprite color to pure red over colorDuration seconds, advancing
        // one frame at a time.
        while (timer < colorDuration)
        {
            timer += Time.deltaTime;
            spriteRenderer.color = Color.Lerp(startColor, endColor, timer / colorDuration);
            yield return null;
        }
        
        PersistentSingleton<AchievementsManager>.Instance.UnlockAchievement(AchievementEnum.DEFEAT_HEART_BOSS);
        m_gcObjAudioSource.Stop();
        TriggerBurst();
    }
}
