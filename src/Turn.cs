using UnityEngine;

/// <summary>
/// This class represents a single defined turn in the turn queue for the game board.  This is required
/// to make the movements more fluid than they are when you constantly have to calculate transforms and movements
/// and rotations as you animate over 250ms each time.
/// </summary>
public class Turn
{
    /// <summary>
    /// A null move means no movement, and a null rotate means no rotation. The parameterless
    /// constructor leaves both null.
    /// </summary>
    public MoveTurn move;
    public RotateTurn rotate;

    public Turn()
    {

    }

    /// <summary>
    /// Wrapper class for passing in direction data the GameBoard then populates into a queue
    /// for animation purposes.
    /// </summary>
    /// <param name="rotType">The rotation required during this movement or no rotation at all</param>
    /// <param name="movingDirection">The direction the movement is being made in on the grid</param>
    /// <param name="tileToMoveFrom">A starting tile - optional if we are not defining where we are moving from.</param>
    /// <param name="movementIncrement">The number of times we are moving in the direction indicated</param>
    public Turn(RotationType rotType, Direction movingDirection, Tile tileToMoveFrom = null, int movementIncrement = 1)
    {

        // Movement setup
        if (movingDirection == Direction.NoDirection)
        {
            this.move = null;
        }
        else
        {
            // movementIncrement defaults to 1, so the card moves one tile.
            this.move = new MoveTurn(movingDirection, tileToMoveFrom, movementIncrement);
        }

        // Rotation Setup
        if (rotType != RotationType.NoRotation)
        {
            this.rotate = new RotateTurn(rotType);

        }
        else
        {
            this.rotate = null;
        }
    }

    /// <summary>
    /// Constructor used to create the teleport movement data for use in animation.
    /// </summary>
    /// <param name="xPos">The target X position on the grid</param>
    /// <param name="yPos">The target Y position on the grid</param>
    /// <param name="rotType">The type of rotation, or no rotation at all.</param>
    public Turn(int xPos, int yPos, RotationType rotType)
    {
        // Movement Setup
        this.move = new MoveTurn(xPos, yPos);

        // Rotation Setup
        if (rotType != RotationType.NoRotation)
        {
            this.rotate = new RotateTurn(rotType);
        }
        else
        {
            this.rotate = null;
        }
    }

}

/// <summary>
/// Allows for fully customized rotations and adjustment clamping
/// </summary>
public class RotateTurn
{
    public float RotationAmount = 0.0f;
    public AxisOfRotation Axis = AxisOfRotation.Y;
    /// <summary>
    /// A signed per-step adjustment used to clamp the rotation. It stays 0 for rotation types not
    /// listed below.
    /// </summary>
    public float Deduction = 0.0f; // used for clamping the rotation

    /// <summary>
    /// This magnitude is used for every deduction, with the sign giving the direction.
    /// </summary>
    protected const float CARD_ROTATION_AMOUNT = 18.0f;

    /// <summary>
    /// Specifically designed to construct non-teleport designed rotations
    /// </summary>
    /// <param name="rotType">The rotation type</param>
    public RotateTurn(RotationType rotType)
    {
        // nothing to do, just setup a default structure
        if (rotType == RotationType.NoRotation)
        {
            return;
        }

        // if the card is doing a 90 degree rotation, setup adjustments for that
        // since they are different movements they need the 90 adjustments instead
        if(rotType == RotationType.RotateBackToVertical || rotType == RotationType.RotateToHorizontal)
        {
            // Changing between vertical and horizontal is a 90 degree turn on Z. Every other
            // rotation type is 180 degrees.
            RotationAmount = 90.0f;
            Axis = AxisOfRotation.Z;
        }
        else // setup 180 degree rotations
        {
            RotationAmount = 180.0f;
        }


        // The Deductions
        if (rotType == RotationType.LeftFlip || rotType == RotationType.UpFlip || rotType == RotationType.RotateBackToVertical)
        {
            // Left, Up and back-to-vertical use +18, while Right, Down and to-horizontal use -18.
            Deduction = CARD_ROTATION_AMOUNT;
        }
        else if (rotType == RotationType.RightFlip || rotType == RotationType.DownFlip || rotType == RotationType.RotateToHorizontal)
        {
            Deduction = -CARD_ROTATION_AMOUNT;
        }

        // The Axis
        if (rotType == RotationType.LeftFlip || rotType == RotationType.RightFlip)
        {
            // Flips override the default axis, and the 90 degree types keep Z. Example: LeftFlip
            // gives 180 on Y with deduction 18, and RotateToHorizontal gives 90 on Z with -18.
            Axis = AxisOfRotation.Y;
        }
        else if (rotType == RotationType.UpFlip || rotType == RotationType.DownFlip)
        {
            Axis = AxisOfRotation.X;
        }
    }

    /// <summary>
    /// Specifically designed to create reverse rotations for teleporting.
    /// </summary>
    /// <param name="rotationAdjustment">The positive or negative value to rotate by</param>
    /// <param name="deduce">How much we should increment the current rotation value to clamp the rotation</param>
    /// <param name="axis">The axis of rotation this reversal will occur on</param>
    public RotateTurn(float rotationAdjustment, float deduce, AxisOfRotation axis)
    {
        // The values are stored as given, so the caller supplies the reversed sign and axis.
        RotationAmount = rotationAdjustment;
        Deduction = deduce;
        Axis = axis;
    }

}
