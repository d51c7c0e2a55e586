using UnityEngine;

/// <summary>
/// Same placement as Enemy but keeps the tile's own z.
/// </summary>
public class EnemyCard : Enemy
{
    public override void SetObjectPositionOn(Tile tile)
    {
        transform.localRotation = Quaternion.identity;

        CurrentTile = tile;

        Vector3 tilePos = CurrentTile.transform.position;

        transform.position = tilePos;
    }
}
