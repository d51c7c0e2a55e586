using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/* This script is used for the blocks to be picked up */
public class Pickupable : MoveableObjectOnTile {

    //Tracks if a Pickupable is currently being picked up
    public bool IsPickedUp { get; set; }

    //The tile the pickupable started on, used when it gets destroyed
    public Tile tileThePickupableStartedOn;
    public bool CanDestroyArrows;

    //The speed the pickupable is going to move
    private float pickupableMovementDuration = 0.1f;

    [SerializeField]
    private GameObject pickedUpHighlight;

    public bool IsPickupableDestroyed;
    
    /* Func: Gets the pickupable ready for use */
    public void SetupPickupable(Tile tileToSetOn)
    {
        IsPickupableDestroyed = false;

        tileToSetOn.PickupableOnTile = this;
        tileThePickupableStartedOn = tileToSetOn;
        CurrentTile = tileToSetOn;
    }

    /* Func: Start the process of moving a block */
    public void MovePickupable(int x, int y)
    {
        StartCoroutine(ProcessFullObjectMove(new Turn(x, y, RotationType.NoRotation)));
    }

    /* Func: Process move the pickupable */
    protected override IEnumerator ProcessFullObjectMove(Turn turnDetails)
    {
        IsObjectMakingAMove = true;
        // The old tile is told first and then loses its block reference, so its checks run before
        // the block leaves.
        CurrentTile.OnCheckObjBeingRemovedFromTile();
        CurrentTile.PickupableOnTile = null;

        if(turnDetails.move != null)
            yield return TileMove(Singleton<GameBoard>.Instance.GetTile(turnDetails.move.x, turnDetails.move.y), pickupableMovementDuration);

        if (turnDetails.rotate != null)
            StartCoroutine(RotateObject(turnDetails.rotate.RotationAmount, turnDetails.rotate.Deduction, turnDetails.rotate.Axis));

        // Waits for both the move and any rotation to finish before the landing tile is checked.
        while (IsObjectMoving || isObjectRotating)
        {
            yield return new WaitForEndOfFrame();
        }

        CurrentTile.CheckTileWithPickupable(this);
        IsObjectMakingAMove = false;

        yield return null;
    }

    /* Func: Check if the pickupable can move the next tile */
    public bool CheckIfPickupableCanMove(int x, int y)
    {
        // No bounds check here; callers must pass coordinates on the board.
        Tile tile = Singleton<GameBoard>.Instance.gameBoard[x][y];

        bool tileHasEnemy = tile.IsEnemyOnTile;
        bool isTileAFirePitOrACrossbow = tile.EnemyTypeOnTile == EnemyType.Crossbow || tile.EnemyTypeOnTile == EnemyType.FirePit;

        bool isTileUnlocked = tile.IsTileUnlocked;
        bool isThereAPickupableOnTile = tile.PickupableOnTile != null;

        // An unlocked tile is allowed if it has no block and is not a fire pit or crossbow with an
        // enemy on it, or if it holds a picked-up block and has no enemy or its enemy is a fire
        // pit or crossbow.
        if (isTileUnlocked == true 
            && ((!isThereAPickupableOnTile && (!tileHasEnemy || !isTileAFirePitOrACrossbow))
            || (isThereAPickupableOnTile && tile.PickupableOnTile.IsPickedUp && (!tileHasEnemy || isTileAFirePitOrACrossbow))))
        {
            return true;
        }
        else if (isTileUnlocked == false && tile.tileType == TileType.None && tile.PickupableOnTile == null)
        {
            return true;
        }
        else if (isTileUnlocked == false && isThereAPickupableOnTile && tile.PickupableOnTile.IsPickedUp && (!tileHasEnemy || isTileAFirePitOrACrossbow))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /* Func: Triggers the feedback on the block when picked up */
    public void OnPickUp()
    {
        IsPickedUp = true;

        pickedUpHighlight.SetActive(true);
    }

    /* Func: Triggers the feedback on the block when it isn't picked up */
    public void OnLetGo()
    {
        IsPickedUp = false;

        pickedUpHighlight.SetActive(false);
    }

    /* Func: Triggers when the next object is colliding with the block */
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Arrow"))
        {
            (collision.gameObject.GetComponent<Arrow>()).TriggerBurst();
        }
        else if (collision.gameObject.CompareTag("Enemy"))
        {
            if ((collision.gameObject.GetComponent<Enemy>()).enemyDetails.enemyType == EnemyType.FirePit)
            {
                // Blocks are dropped before this one bursts.
                Singleton<GameBoard>.Instance.player.DropBlocks();
                this.TriggerBurst();
            }
        }
    }

    public override void TriggerBurst()
    {
        IsPickupableDestroyed = true;
        base.TriggerBurst();
        // A fresh block is spawned on the starting tile, so a destroyed block always comes back
        // there.
        tileThePickupableStartedOn.SpawnPrefabOnTile(tileThePickupableStartedOn.pickupablePrefab).GetComponent<Pickupable>().SetupPickupable(tileThePickupableStartedOn);
        Destroy(gameObject, 2f);
    }

    /* Func: Move the block to the specified tile */
    protected override IEnumerator TileMove(Tile tileToMoveTo, float duration)
    {
        IsObjectMoving = true;

        //get the world position
        Vector3 startPos = transform.position;
        Vector3 endPos = tileToMoveTo.transform.position;

        float time = 0;
        while (time < duration)
        {
            time += Time.deltaTime;
            float t = time / duration;

            transform.position = Vector3.Lerp(startPos, endPos, t);
            // One step a frame, as time grows by each frame's deltaTime; Lerp clamps the last step
            // onto the end.
            yield return null;
        }

        CurrentTile = tileToMoveTo;

        IsObjectMoving = false;
        yield break;
    }

}
