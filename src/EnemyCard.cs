/*
 * Places the enemy at the tile's own position, without forcing z to 0.5.
 */
using UnityEngine;

public class EnemyCard : Enemy
{
    public override void SetObjectPositionOn(Tile tile)
    {
        transform.localRotation = Quaternion.identity;

        CurrentTile = tile;

        transform.position = CurrentTile.transform.position;
    }
}
