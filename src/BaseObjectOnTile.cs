/*
 * Gives each board object a tile reference, a burst effect it can switch on and off, and neighbour
 * lookups that read tiles through GameBoard.Instance.GetTile. TriggerBurst and ResetBurst undo
 * each other. The neighbour queries return lists with a fixed layout that keep null entries
 * instead of getting shorter.
 */
using System.Collections.Generic;
using UnityEngine;


// Base class for anything that is placed on a tile and can be viewed in the unity scene
public class BaseObjectOnTile : MonoBehaviour
{
	public AudioSource m_gcObjAudioSource;

	public Tile CurrentTile;

    public SpriteRenderer spriteRenderer;
    public Collider2D objCollider;
    public ParticleSystem burst;

    public virtual void Respawn(string causeOfRespawn)
    {

    }

    /// <summary>
    /// Hides the sprite, shows the particle object and turns off the collider, skipping any
    /// reference that is unassigned; ResetBurst reverses all three.
    /// </summary>
    public virtual void TriggerBurst()
    {
        if (spriteRenderer)
            spriteRenderer.enabled = false;
        if (burst)
            burst.gameObject.SetActive(true);
        if (objCollider)
            objCollider.enabled = false;

    }

    public virtual void ResetBurst()
    {
        if (burst)
            burst.gameObject.SetActive(false);
        if (objCollider)
            objCollider.enabled = true ;
        if (spriteRenderer)
            spriteRenderer.enabled = true;
    }

    /// <summary>
    /// Checks the eight surrounding tiles column by column, from x-1 to x+1, and from y-1 to y+1
    /// within each column, skipping the centre. Every slot is added even when it is null, so the
    /// list has eight entries whenever CurrentTile is set and is empty when it is not.
    /// </summary>
    public virtual List<Pickupable> GetSurroundingPickupAbles() {
        List<Pickupable> pickupAblesAroundObj = new List<Pickupable>();

        if (CurrentTile != null) {
            pickupAblesAroundObj.Add(GetPickupOnTile(CurrentTile.x - 1, CurrentTile.y - 1));
            pickupAblesAroundObj.Add(GetPickupOnTile(CurrentTile.x - 1, CurrentTile.y));
            pickupAblesAroundObj.Add(GetPickupOnTile(CurrentTile.x - 1, CurrentTile.y + 1));
            pickupAblesAroundObj.Add(GetPickupOnTile(CurrentTile.x    , CurrentTile.y - 1));
            pickupAblesAroundObj.Add(GetPickupOnTile(CurrentTile.x, CurrentTile.y + 1));
            pickupAblesAroundObj.Add(GetPickupOnTile(CurrentTile.x + 1, CurrentTile.y - 1));
            pickupAblesAroundObj.Add(GetPickupOnTile(CurrentTile.x + 1, CurrentTile.y));
            pickupAblesAroundObj.Add(GetPickupOnTile(CurrentTile.x + 1, CurrentTile.y + 1));
        }

        return pickupAblesAroundObj;
    }

    /// <summary>
    /// Collects only the orthogonal neighbours in the order left, down, up, right, with the
    /// object's own tile placed between down and up when shouldIncludeSelf is true. That gives four
    /// or five entries, and any tile that is missing or not of the requested type is stored as
    /// null.
    /// </summary>
    public virtual List<Tile> GetSurroundingTilesForFireEmber(bool shouldIncludeSelf = false, TileType type = TileType.Normal) {
        List<Tile> tilesAroundObj = new List<Tile>();

        if (CurrentTile != null) {
            tilesAroundObj.Add(GetTileOfType(CurrentTile.x - 1, CurrentTile.y, type));
            tilesAroundObj.Add(GetTileOfType(CurrentTile.x, CurrentTile.y - 1, type));

            if (shouldIncludeSelf) {
				tilesAroundObj.Add(GetTileOfType(CurrentTile.x, CurrentTile.y, type));
            }

			tilesAroundObj.Add(GetTileOfType(CurrentTile.x, CurrentTile.y + 1, type));
			tilesAroundObj.Add(GetTileOfType(CurrentTile.x + 1, CurrentTile.y, type));
        }

        return tilesAroundObj;
    }

    protected virtual Pickupable GetPickupOnTile(int x, int y) {
        Tile tile = GameBoard.Instance.GetTile(x, y);

        if (tile != null && tile.PickupableOnTile != null)
        {
            return tile.PickupableOnTile;
        }

        return null;
    }

    protected virtual Tile GetTileOfType(int x, int y, TileType type) {
        Tile tile = GameBoard.Instance.GetTile(x, y);

        if (tile != null && tile.tileType != type) {
            tile = null;
        }

        return tile;
    }

    /// <summary>
    /// Resets the local rotation and records the tile at once, so CurrentTile changes immediately
    /// here, while MovingCard's TileMove only updates it after its slide ends.
    /// </summary>
    public virtual void SetObjectPositionOn(Tile tile) {
        transform.localRotation = Quaternion.identity;

        CurrentTile = tile;
        transform.localPosition = tile.transform.position;
	}

	/// <summary>
	/// By default any player may collect the object; BaseCard overrides this with an orientation
	/// match.
	/// </summary>
	protected virtual bool DoesMeetCriteriaToBeCollectedBy(Player player)
	{
		return true;
	}
}
