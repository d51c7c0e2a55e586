/*
 * Moves a card across tiles and flips it, one step per move request. Each Move method checks the
 * next tile and then starts ProcessFullObjectMove. That coroutine waits for any move or rotation
 * already running, then runs the slide and flip coroutines. When they finish, a player card may
 * stop dashing and checks the tile it landed on. MoveQueue counts moves that have started but not
 * finished, and the flip and sideways flags record the orientation that the collection rules
 * compare.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moving card.
/// </summary>
public class MovingCard : Card
{
    public SimpleAudioEvent cardSlide;
	public SimpleAudioEvent cardFlip;
    public SimpleAudioEvent cardPickup;

    protected const float CARD_MOVEMENT_DURATION = 0.1f;

    public bool IsCardFlippedOnX;
    public bool IsCardFlippedOnY;

    /// <summary>
    /// Goes up when a move starts and down when it ends, so a value above zero means other moves
    /// are still pending.
    /// </summary>
    public int MoveQueue;

    /// <summary>
    /// Moves the left.
    /// </summary>
    public override void MoveLeft()
    {
        // Each direction moves one tile with its matching flip; nothing starts if the next tile
        // check fails.
        if (CheckIfCanMoveToNextTile(Direction.Left, 1))
        {
            StartCoroutine(ProcessFullObjectMove(new Turn(RotationType.LeftFlip, Direction.Left, CurrentTile, 1)));
        }
    }

    /// <summary>
    /// Moves the right.
    /// </summary>
    public override void MoveRight()
    {
        if (CheckIfCanMoveToNextTile(Direction.Right, 1))
        {
            StartCoroutine(ProcessFullObjectMove(new Turn(RotationType.RightFlip, Direction.Right, CurrentTile, 1)));
        }
    }

    /// <summary>
    /// Moves the up.
    /// </summary>
    public override void MoveUp()
    {
        if (CheckIfCanMoveToNextTile(Direction.Up, 1))
        {
            StartCoroutine(ProcessFullObjectMove(new Turn(RotationType.UpFlip, Direction.Up, CurrentTile, 1)));
        }
    }

    /// <summary>
    /// Moves the down.
    /// </summary>
    public override void MoveDown()
    {
        if (CheckIfCanMoveToNextTile(Direction.Down, 1))
        {
            StartCoroutine(ProcessFullObjectMove(new Turn(RotationType.DownFlip, Direction.Down, CurrentTile, 1)));
        }
    }


    /// <summary>
    /// Gets the distance between tiles
    /// </summary>
    /// <returns>The between tiles.</returns>
    /// <param name="fromX">From x.</param>
    /// <param name="fromY">From y.</param>
    /// <param name="toX">To x.</param>
    /// <param name="toY">To y.</param>
    public int DistanceBetweenTiles(int fromX, int fromY, int toX, int toY)
    {
        // Manhattan distance: from (1,2) to (4,0) gives 3 + 2 = 5.
        return Mathf.Abs(fromX - toX) + Mathf.Abs(fromY - toY);
    }

    public int DistanceBetweenTiles(Vector2 from, Vector2 to)
    {
        // Coordinates are cut to int before subtracting, so 2.7 counts as 2.
        return Mathf.Abs((int)from.x - (int)to.x) + Mathf.Abs((int)from.y - (int)to.y);
    }

    protected override IEnumerator ProcessFullObjectMove(Turn turnDetails)
    {
        Player thePlayer = null;
        if (cardType == CardType.Player)
        {
            thePlayer = (Player)this;
            thePlayer.HasPlayerStartedMoving = true;
        }

        IsObjectMakingAMove = true;       
        MoveQueue += 1;
        // Keeps a queued move waiting until the running move and rotation have both ended.
        while (IsObjectMoving || isObjectRotating)
        {
            yield return new WaitForEndOfFrame();
        }
        if (turnDetails.move != null)
        {
            if (turnDetails.rotate == null)
            {
                if (cardSlide != null)
                {
                    // The slide sound plays only for a move without a flip, and is not restarted
                    // while it is still playing on this object's source.
                    if (!cardSlide.IsAudioSourcePlayingAudioEvent(m_gcObjAudioSource))
                    {
                        AdvancedSoundManager.Instance.PlayAudioEventOn(cardSlide, m_gcObjAudioSource, false);
                    }
                }
            }

            if (thePlayer == null || (thePlayer != null && !thePlayer.IsPlayerDashing))
            {
                StartCoroutine(TileMove(GameBoard.Instance.GetTile(turnDetails.move.x, turnDetails.move.y), CARD_MOVEMENT_DURATION));
            }
            else
            {
                // A dashing player moves at 0.03 seconds per tile, so a 4-tile dash takes 0.12
                // seconds instead of the usual 0.1.
                StartCoroutine(TileMove(GameBoard.Instance.GetTile(turnDetails.move.x, turnDetails.move.y),
                    (0.03f * DistanceBetweenTiles(CurrentTile.x, CurrentTile.y, turnDetails.move.x, turnDetails.move.y))));
            }
            
        }

        if (turnDetails.rotate != null)
        {
            StartCoroutine(RotateObject(turnDetails.rotate.RotationAmount, turnDetails.rotate.Deduction, turnDetails.rotate.Axis, true));
        }

        while (IsObjectMoving || isObjectRotating)
        {
            yield return new WaitForEndOfFrame();
        }

        MoveQueue -= 1;

        // The tile is checked after any move, and after any rotation except one made on a Rotator
        // tile.
        if ((turnDetails.move != null) || ((turnDetails.rotate != null) && (CurrentTile.tileEffect != TileEffect.Rotator)))
        {
            if (cardType == CardType.Player)
            {
                
                // Dashing stops only once no other queued move is waiting.
                if (MoveQueue <= 0) {
                    thePlayer.StopDash();
                }

                CurrentTile.CheckTileWithPlayer(thePlayer);
            }
        }


        IsObjectMakingAMove = false;
        yield return null;
    }

    protected override IEnumerator RotateObject(float rotationAmount, float deduction, AxisOfRotation axis = AxisOfRotation.Y, bool shouldTriggerCardCollection = true)
	{
		isObjectRotating = true;
		if (this.cardFlip != null)
		{
			// Played as a one-shot, so the flip sound does not replace the clip on the object's
			// own source.
			AdvancedSoundManager.Instance.PlayAudioEventOn(this.cardFlip, this.m_gcObjAudioSource, true);
		}

		Vector3 currentObjectRotation = transform.localEulerAngles;

		transform.localRotation = Quaternion.Euler(currentObjectRotation);



        // Reverses the step direction when the card is already flipped on the other axis. For an X
        // flip with IsCardFlippedOnY set, a deduction of 18 becomes -18.
        if (axis == AxisOfRotation.X && IsCardFlippedOnY)
        {
            deduction *= -1;
        }
        else if (axis == AxisOfRotation.Y && IsCardFlippedOnX)
		{
			deduction *= -1;
		}

        // The flags change before the animation starts, so code that reads them during the turn
        // already sees the final orientation.
        if (axis == AxisOfRotation.X)
        {
            IsCardFlippedOnX = !IsCardFlippedOnX;
        }
        else if (axis == AxisOfRotation.Y)
        {
            IsCardFlippedOnY = !IsCardFlippedOnY;
        }
        else if (axis == AxisOfRotation.Z)
        {
            IsCardSideways = !IsCardSideways;
        }

		float total = 0;

		// Adds one step to total every 0.025 seconds. Turning 180 in steps of 18 takes 10 steps,
		// about 0.25 seconds.
		while (total != rotationAmount)
		{
			total += Mathf.Abs(deduction);
			// On a sideways card, X and Y flips swap the local axis they turn about.
			if ((axis == AxisOfRotation.X && !IsCardSideways) || (axis == AxisOfRotation.Y && IsCardSideways))
			{
				transform.Rotate(deduction, 0, 0);
			}
			else if ((axis == AxisOfRotation.Y && !IsCardSideways) || (axis == AxisOfRotation.X && IsCardSideways))
			{
				transform.Rotate(0, deduction, 0);
			}
            else if (axis == AxisOfRotation.Z)
            {
                transform.Rotate(0, 0, deduction);
            }
			yield return new WaitForSeconds(0.025f);
		}

		isObjectRotating = false;
	}


    protected override IEnumerator TileMove (Tile tileToMoveTo, float duration)
    {
		IsObjectMoving = true;
        // The player is removed from its current tile before the slide starts, and CurrentTile is
        // only updated when the slide ends.
        if (cardType == CardType.Player)
        {
            Player player = (Player)this;
            CurrentTile.RemovePlayerFromTile(player);
        }

        Vector3 startPos = transform.position;
        Vector3 endPos = tileToMoveTo.transform.position;

        float time = 0;

        this.TileCurrentlyMovingTo = tileToMoveTo;

        while (time < duration) {
            time += Time.deltaTime;
            float t = time / duration;
            // Vector3.Lerp clamps t at 1, so the last frame lands exactly on the target even when
            // time passes duration.
            transform.position = Vector3.Lerp(startPos, endPos, t);
            // One step a frame, as time grows by each frame's deltaTime.
            yield return null;
        }

        this.TileCurrentlyMovingTo = null;

        CurrentTile = tileToMoveTo;

        IsObjectMoving = false;
    }
}
