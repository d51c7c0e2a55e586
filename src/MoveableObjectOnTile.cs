using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/* This class is a parent class for all the moveable objects */
public class MoveableObjectOnTile : BaseObjectOnTile
{
    /// <summary>
    /// Base class for objects that move between tiles; the default coroutines return null and must
    /// be overridden before they are started.
    /// </summary>
    [SerializeField]
    protected float movementSpeedDuration = 0.2f;

    protected bool isObjectRotating = false;

    public bool IsObjectMakingAMove { get; set; }
    public bool IsObjectMoving { get; set; }
    public Tile TileCurrentlyMovingTo { get; set; }

    /* Virtual method that children inherit from to move to the specified direction */
    public virtual void MoveLeft() { }
    public virtual void MoveRight() { }
    public virtual void MoveUp() { }
    public virtual void MoveDown() { }

    /* Func: Check if the screen is currently fading or the object is making a move */
    public virtual bool ShouldNotAllowMovementUpdate()
    {
        // Any one of these blocks a new move, including an open game-over panel.
        return ScreenFadeManager.Instance.IsScreenCurrentlyFading 
               || IsObjectMakingAMove 
               || IsObjectMoving
               || isObjectRotating
               || Singleton<UIManager>.Instance.gameOverUI.gameObject.activeSelf;
    }

    /* Func: Check if the next tile is within the game board bounds and is unlocked */
    public virtual bool CheckIfCanMoveToNextTile(Direction direction, int distanceToMove = 1)
    {
        int nextTileCoordinatePointX = CurrentTile.x;
        int nextTileCoordinatePointY = CurrentTile.y;

        // Up and down change x (the row); left and right change y (the column). Up lowers x.
        if (direction == Direction.Down)
        {
            nextTileCoordinatePointX += distanceToMove;
        }
        else if (direction == Direction.Up)
        {
            nextTileCoordinatePointX -= distanceToMove;
        }
        else if (direction == Direction.Left)
        {
            nextTileCoordinatePointY -= distanceToMove;
        }
        else if (direction == Direction.Right)
        {
            nextTileCoordinatePointY += distanceToMove;
        }

        return Singleton<GameBoard>.Instance.CheckMoveToNextTile(nextTileCoordinatePointX, nextTileCoordinatePointY);
    }

    /* Func: Move the object */
    protected virtual IEnumerator ProcessFullObjectMove(Turn turnDetails)
    {
        // A null IEnumerator from these defaults cannot be passed to StartCoroutine.
        return null;
    }

    /* Func: rotate the object */
    protected virtual IEnumerator RotateObject(float rotationAmount, float deduction, AxisOfRotation axis = AxisOfRotation.Y, bool shouldTriggerCardCollection = true)
    {
        return null;
    }

    /* Func: move the object to the specified tile */
    protected virtual IEnumerator TileMove(Tile tileToMoveTo, float duration)
    {
        return null;
    }
}
