/*
 * Serializable data for one enemy: its type, the waypoints it walks, its timing, its speed and its
 * movement flags, plus a small waypoint type that holds a grid coordinate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

/* This class has all the details of the enemy */
[System.Serializable]
public class EnemyDetail
{
    #region variables

    public EnemyType enemyType;
    public List<EnemyWayPoint> enemyWayPoints;
    public float lifeDuration = -1;	//-1 means no life duration
    public float attackTimer = 5;

    public float enemySpeed = 0.2f;

    public bool shouldFollowPlayer;
    /// <summary>
    /// FormerlySerializedAs lets values saved under the old field name load into this field.
    /// </summary>
    [FormerlySerializedAs("doesPlayerTriggerAttacks")] public bool canTriggerAttacks;
    public bool shouldLoopEnemyMovement;

    public bool shouldPointEnemyTowardsTargetWayPoint;
    public bool canMoveDiagonally;
    #endregion

    /// <summary>
    /// The flag defaults here differ from the field initializers: triggerAttacks and loopMovement
    /// default to true, while those fields start false when no constructor sets them.
    /// </summary>
    public EnemyDetail(EnemyType type, List<EnemyWayPoint> points, float life = -1, float attack = 5, float speed = 0.2f, bool followPlayer = false, bool triggerAttacks = true, bool loopMovement = true, bool pointTowardDirection = false, bool allowDiagonalMovement = false)
    {
        enemyType = type;
        enemyWayPoints = points;
        lifeDuration = life;
        attackTimer = attack;
        enemySpeed = speed;
        shouldFollowPlayer = followPlayer;
        canTriggerAttacks = triggerAttacks;
        shouldLoopEnemyMovement = loopMovement;
        shouldPointEnemyTowardsTargetWayPoint = pointTowardDirection;
        canMoveDiagonally = allowDiagonalMovement;
    }
}

[System.Serializable]
public class EnemyWayPoint
{
	public Vector2Int coordinate;

	/// <summary>
	/// Vector2Int is a struct held in a field, so setting x and y writes straight into coordinate.
	/// </summary>
	public EnemyWayPoint(int x, int y)
	{
	    coordinate.x = x;
	    coordinate.y = y;
	}
}
