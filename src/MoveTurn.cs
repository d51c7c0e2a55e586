/*
 * Holds a target grid position, set directly or computed a number of tiles away from a given tile
 * in one direction.
 */
using UnityEngine;

public class MoveTurn
{
    public int x, y;

    public MoveTurn(Direction directionToMoveIn, Tile tileToMoveFrom = null, int movementIncrement = 1)
    {
        // Without a tile, x and y stay at their default 0.
        if (tileToMoveFrom != null)
        {
            // Left/Right shift y and Up/Down shift x; from (3,5), Up by 2 gives (1,5).
            if (directionToMoveIn == Direction.Left)
            {
                this.x = tileToMoveFrom.x;
                this.y = tileToMoveFrom.y - movementIncrement;
            }

            else if (directionToMoveIn == Direction.Right)
            {
                this.x = tileToMoveFrom.x;
                this.y = tileToMoveFrom.y + movementIncrement;
            }

            else if (directionToMoveIn == Direction.Up)
            {
                this.x = tileToMoveFrom.x - movementIncrement;
                this.y = tileToMoveFrom.y;
            }

            else if (directionToMoveIn == Direction.Down)
            {
                this.x = tileToMoveFrom.x + movementIncrement;
                this.y = tileToMoveFrom.y;
            }
        }
    }

    public MoveTurn(int xPos, int yPos)
    {
        this.x = xPos;
        this.y = yPos;
    }
}
