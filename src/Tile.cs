using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class holds the object on a tile in the grid as well as the information on the tiles rendering pieces.
/// </summary>
[System.Serializable]
public class Tile : MonoBehaviour
{
    /// <summary>
    /// The tile type of the current tile.  This determines what type of tile it is and what will be on it when
    /// a level is generated.
    /// </summary>
    public TileType tileType;

    /// <summary>
    /// The tile effect of the current tile.  This value is optional depending on the tile type. NOTE: Effects and types are not the same.
    /// The effect determines if a spell effect or other trigger events will happen on this tile or not.  The type determines what happens to the player
    /// when they land on it.
    /// </summary>
    public TileEffect tileEffect;

    /// <summary>
    /// The OBJOnTile value is set if an object is on the tile when the board is initially generated. This could be
    /// enemies or object prefabs.  When the tile is being destroyed or reinitialized, this is cleared out and a
    /// new one will be assigned if needed in SetupTile.
    /// </summary>
    public BaseObjectOnTile OBJOnTile;

    /// <summary>
    /// Set by CheckTileWithPickupable when a pickupable lands here. CleanupTile destroys it through
    /// this reference only, because pickupables are never added to gameObjectsToCleanup.
    /// </summary>
    public Pickupable PickupableOnTile;

    /// <summary>
    /// This holds the sprite renderer for the tile itself.
    /// </summary>
    public SpriteRenderer tileRenderer;

    /// <summary>
    /// The locally held x and y positions for the tile.
    /// </summary>
    public int x, y;

    /// <summary>
    /// References to all of the prefabs we are going to be spawning on this tile as long as
    /// we are not going to hook it up through the editor.
    /// </summary>
    [SerializeField] Object exitStairs;
    /// <summary>
    /// Indexed by (int)tileType - 5, so the entrance with enum value 5 uses element 0, value 6 uses
    /// element 1, and so on. Keep this list in the same order as the entrance TileType values.
    /// </summary>
    [SerializeField] List<Object> areaEntrances;
    /// <summary>
    /// Indexed directly by (int)enemyType with no offset, so element 0 is the enemy type with value
    /// 0.
    /// </summary>
    [SerializeField] List<Object> enemyPrefabs;
    /// <summary>
    /// Indexed by (int)tileEffect - 1, so effect value 1 uses element 0. SetTileEffect is only
    /// reached when the effect is not NoEffect.
    /// </summary>
    [SerializeField] List<Object> tileEffectPrefabs;
    [SerializeField] AudioEvent unlockDoor;
    [SerializeField] AudioEvent climbStairs;
    public Object pickupablePrefab;

    /// <summary>
    /// Everything spawned for the current level that CleanupTile must destroy. This is what lets
    /// the same Tile instance be reused from level to level.
    /// </summary>
    private List<GameObject> gameObjectsToCleanup = new List<GameObject>();

    /// <summary>
    /// This property is updated by the player through the SuitSelector.cs class when suits are obtained.
    /// False is the default state for all suits at the beginning every level.
    /// </summary>
    public bool IsTileUnlocked { get; set; }

    /// <summary>
    /// this property is set to true when a card is currently occupying this tile.
    /// </summary>
    public bool IsTileBusy { get; set; }

    /// <summary>
    /// Determines if an enemy is currently on this tile or not.
    /// </summary>
    public bool IsEnemyOnTile { get; set; }

    /// <summary>
    /// This determines what type of enemy is currently on the tile.
    /// </summary>
    public EnemyType EnemyTypeOnTile { get; set; }    
    
    /// <summary>
    /// This function is called everytime a level is generated.  The tile will read from the board data and determine
    /// what needs to be populated here.  This sets up the tile type, tile effect, as well as spawn any prefabs this
    /// tile needs for the level.  This function is also called when a brand new tile needs to be created.  The tile display
    /// controlled in the collection file sets the position. This allows the grid to be pooled with these tiles which
    /// is cleaner and easier.
    /// </summary>
    /// <param name="tileDetails">The tile details that are read in from the level table scriptable object exported from the level designer.</param>
    public void SetupTile(LevelTile tileDetails)
    {

        // Setup the tile renderer with some defaults.
        tileRenderer.enabled = true;
        // Tiles are reused, so colour and visibility left over from the previous level have to be
        // reset before the type is applied.
        tileRenderer.color = Color.white;

        tileType = tileDetails.tileType;
        tileEffect = tileDetails.tileEffect;
        // Tiles start unlocked. The blocked, exit, laser, gate, switch and grate steps below can
        // only lock them, so those steps must run after this default.
        IsTileUnlocked = true;
        tileRenderer.gameObject.SetActive(true);
        IsTileBusy = false;
        IsEnemyOnTile = false;

        // if the tile is an blocked tile, setup the color
        if (tileDetails.tileType == TileType.Blocked)
        {      
            // Blocked walls do not have a tile renderer since they are the background.
            // If there is an object on this tile at all, keep the object but hide the renderer.
            if (tileDetails.objOnTilePrefab != null || tileDetails.enemies.Count > 0)
            {
                // Only the renderer is hidden, so the objects spawned later in this method still
                // show on a blocked tile.
                tileRenderer.enabled = false;
            }
            else
            {
                // The renderer's object is reactivated at the top of every SetupTile, so this only
                // lasts for the current level.
                tileRenderer.gameObject.SetActive(false);    
            }                
            IsTileUnlocked = false;
        }
        else if(tileDetails.tileType == TileType.Start) // if the tile is a player start point, sets default position of the player
        {
            // The start tile is highlighted only when the player is not in AI mode. The player is
            // still placed on it either way.
            if (Singleton<GameBoard>.Instance.player.isInAIMode == false)
                tileRenderer.color = Color.cyan;
            Singleton<GameBoard>.Instance.player.SetObjectPositionOn(this);
        }
        else if (tileDetails.tileType == TileType.End) // if the tile is the level end and where the player has to stop to complete the level.
        {
            tileRenderer.color = Color.yellow;
            
            // Setup the end card on the game board, colors and position and what not
            Singleton<GameBoard>.Instance.endCard.transform.localPosition = this.transform.position;
        }
        else if(IsTileTypeAnEntrance(tileDetails.tileType)) // if the tile is an area entrance, set it up
        {
            // Example: the entrance type with value 7 spawns areaEntrances[2].
            GameObject entrance = SpawnPrefabOnTile(areaEntrances[((int)tileType) - 5]);
            OBJOnTile = entrance.GetComponent<AreaEntrance>();
            AreaEntrance areaEntrance = (AreaEntrance)OBJOnTile;
            areaEntrance.SetupAreaEntrance();
            // SetupAreaEntrance must run before isUnlocked is read, because the entrance decides
            // its own lock state there.
            IsTileUnlocked = areaEntrance.isUnlocked;
            gameObjectsToCleanup.Add(entrance);
        }
        else if (tileDetails.tileType == TileType.Exit) // if the tile is an exit back to the hub level, set it up
        {
            // The exit stays locked until the end tile is completed, which sets
            // exitTile.IsTileUnlocked back to true.
            IsTileUnlocked = false;

            GameObject exit = SpawnPrefabOnTile(exitStairs);
            Singleton<GameBoard>.Instance.exit = exit.GetComponent<ExitStairs>();
            // Stored so CheckTileWithPlayer on the end tile can unlock this tile when the level is
            // completed.
            Singleton<GameBoard>.Instance.exitTile = this;
        }

        // handle tile effect for this level tile
        if (this.tileEffect != TileEffect.NoEffect)
        {
            SetTileEffect(ref tileDetails);
        }

        // see if this tile has any enemies on it.
        if (tileDetails.enemies.Count > 0)
        {
            foreach (EnemyDetail enemy in tileDetails.enemies)
            {
                // Each enemy in the list spawns its own prefab. EnemyTypeOnTile ends up holding
                // the type of the last Enemy-component enemy in the list.
                GameObject spawnedEnemy = SpawnPrefabOnTile(enemyPrefabs[((int)enemy.enemyType)]);

                Enemy enemyScript = spawnedEnemy.GetComponent<Enemy>();
                // Prefabs without an Enemy component are expected to carry an EnemyCard instead.
                // Those do not set IsEnemyOnTile.
                if (enemyScript != null)
                {
                    IsEnemyOnTile = true;
                    EnemyTypeOnTile = enemy.enemyType;
                    enemyScript.SetupEnemy(enemy);
                    enemyScript.SetObjectPositionOn(this);

                    // Needs special cover to keep the player from teleporting through the laser and causing bugs
                    if (enemyScript.enemyDetails.enemyType == EnemyType.Laser)
                    {
                        IsTileUnlocked = false;
                        // A laser with a connected tile is a start point, and only the first
                        // connected tile is linked. A laser with no connected tiles is an end
                        // point.
                        if (tileDetails.connectedTiles.Count > 0)
                        {
                            // Hook up the laser end point and start point together
                            spawnedEnemy.GetComponent<Laser>().SetConnectedTile(tileDetails.connectedTiles[0]);
                        }
                        else
                        {
                            // this is the end point of the laser 
                            spawnedEnemy.GetComponent<Laser>().SetAsEndingBlock();
                        }


                    }
                }
                else
                {
                    EnemyCard enemyCard = spawnedEnemy.GetComponent<EnemyCard>();
                    enemyCard.SetupEnemy(enemy);
                    enemyCard.SetObjectPositionOn(this);
                }
                gameObjectsToCleanup.Add(spawnedEnemy);
            }
        }

        // if the level tiles asked for an object to be added, add it to the tile if it has not already been added from the effects.
        if (tileDetails.objOnTilePrefab != null)
        {
            // This spawn always runs when a prefab is set, whether or not an effect prefab was
            // spawned above.
            GameObject spawnedObject = SpawnPrefabOnTile(tileDetails.objOnTilePrefab);

            // if the object on this tile is a gate, set the current tile to this tile.
            if (spawnedObject.GetComponent<Gate>())
            {
                // A gate locks its tile. This runs after the type branch, so it overrides the
                // unlocked default.
                spawnedObject.GetComponent<Gate>().CurrentTile = this;
                IsTileUnlocked = false;
            }

            // card on tile handling
            if (spawnedObject.GetComponent<BaseCard>())
            {
                // Cards are tracked through OBJOnTile, which CleanupTile destroys, so they are not
                // added to the cleanup list.
                OBJOnTile = spawnedObject.GetComponent<BaseCard>();
            }
            else if (spawnedObject.GetComponent<Pickupable>()) // pickupable on tike handling
            {
                // Pickupables are also kept off the cleanup list and are expected to be reachable
                // through PickupableOnTile.
                spawnedObject.GetComponent<Pickupable>().SetupPickupable(this);
            }
            else // all other prefabs that are not cards are cleaned up with the tile.
            {
                gameObjectsToCleanup.Add(spawnedObject);
            }
            
        }
    }

    /// <summary>
    /// Determines if the current tile effect is a type of area enter effect.
    /// </summary>
    /// <returns>Returns true if the current tile effect is one of the enter effects.</returns>
    public bool IsTileEffectTypeAnEnterEffect()
    {

        return (tileEffect == TileEffect.ClubAreaEnter ||
            tileEffect == TileEffect.DiamondAreaEnter ||
            tileEffect == TileEffect.SpadeAreaEnter ||
            tileEffect == TileEffect.HeartAreaEnter ||
            tileEffect == TileEffect.BossAreaEnter);

    }

    public bool IsTileTypeAnEntrance(TileType tileTypeToCheck)
    {
       // These must be exactly the TileType values from 5 upward that areaEntrances is indexed
       // with in SetupTile.
       return (tileTypeToCheck == TileType.ClubAreaEntrance ||
            tileTypeToCheck == TileType.DiamondAreaEntrance ||
            tileTypeToCheck == TileType.SpadeAreaEntrance ||
            tileTypeToCheck == TileType.HeartAreaEntrance ||
            tileTypeToCheck == TileType.BossAreaEntrance);
    }

    /// <summary>
    /// This function sets up the tile's effect on this tile.  This can be things like switches, pressure pads or grate pieces.
    /// </summary>
    /// <param name="tileDetails"></param>
    public void SetTileEffect(ref LevelTile tileDetails)
    {
        // Example: effect value 3 spawns tileEffectPrefabs[2].
        GameObject effectObject = SpawnPrefabOnTile(tileEffectPrefabs[((int)tileEffect) - 1]);

        if (tileEffect == TileEffect.Switch)
        {
            // Create the switch and set the switch in the gate.
            IsTileUnlocked = false;
            // A switch tile is locked even when no connected tile is given. Connected coordinates
            // are cast to int, which truncates, so 2.9 resolves to column 2.
            if (tileDetails.connectedTiles.Count > 0)
            {
                Switch mySwitch = effectObject.GetComponent<Switch>();
                mySwitch.SetupSwitch(Singleton<GameBoard>.Instance.GetTile((int)tileDetails.connectedTiles[0].x, (int)tileDetails.connectedTiles[0].y));
                mySwitch.CurrentTile = this;
            }
        }
        else if (tileEffect == TileEffect.PressurePad)
        {
            if (tileDetails.connectedTiles.Count > 0)
            {
                effectObject.GetComponent<PressurePad>().SetupPressurePad(Singleton<GameBoard>.Instance.GetTile((int)tileDetails.connectedTiles[0].x, (int)tileDetails.connectedTiles[0].y));
            }
        }
        else if (tileEffect == TileEffect.FireTriggeringPressurePad)
        {
            if (tileDetails.connectedTiles.Count > 0)
            {
                // Unlike the other effects, the fire pad receives the whole connected list, so it
                // can target more than one tile.
                effectObject.GetComponent<FireTriggeringPressurePad>().SetupTilesToSpawnFireOn(tileDetails.connectedTiles);
            }
        }
        else if (IsTileEffectAGratePart(tileEffect))// Handle the setup for grate pieces, the color of the tile behind stays the same
        {
            // Only grate prefabs that carry a Gate lock the tile and hide its renderer. Otherwise
            // the tile's colour shows behind the grate.
            if (effectObject.GetComponent<Gate>())
            {
                effectObject.GetComponent<Gate>().CurrentTile = this;
                this.IsTileUnlocked = false;
                tileRenderer.enabled = false;
            }

            if (tileEffect == TileEffect.GratePartTopLeft)
            {
                effectObject.name = "TopLeftGrate";
                
            }
            else if (tileEffect == TileEffect.GratePartTopRight)
            {
                effectObject.name = "TopRightGrate";
                // Grate rotations about Z: top-left 0, bottom-left 90, bottom-right 180, top-right
                // 270.
                effectObject.transform.localRotation = Quaternion.Euler(0, 0, 270);

            }
            else if (tileEffect == TileEffect.GratePartBottomLeft)
            {
                effectObject.name = "BottomLeftGrate";
                effectObject.transform.localRotation = Quaternion.Euler(0, 0, 90);

            }
            else if (tileEffect == TileEffect.GratePartBottomRight)
            {
                effectObject.name = "BottomRightGrate";
                effectObject.transform.localRotation = Quaternion.Euler(0, 0, 180);
            }
        }

        // add the effect object to the cleanup list so we cleanup per tile, making the bootlegged pooled tiles possible.
        gameObjectsToCleanup.Add(effectObject);
    }

    private bool IsTileEffectAGratePart(TileEffect effect)
    {
        return (effect == TileEffect.GratePartTopLeft ||
            effect == TileEffect.GratePartTopRight ||
            effect == TileEffect.GratePartBottomLeft ||
            effect == TileEffect.GratePartBottomRight);
    }

    /// <summary>
    /// This function is called whenever something needs to be added to a tile that won't end up being a card or an effect that is created exterally from the Tile class.
    /// </summary>
    /// <param name="objectToCleanup">The Gameobject we need this tile to track so it is destroyed when the tile is destroyed or reset.</param>
    public void AddGameObjectToCleanup(GameObject objectToCleanup)
    {
        // Use this for objects that other classes spawn onto the tile, so CleanupTile removes them
        // when the tile is reset.
        gameObjectsToCleanup.Add(objectToCleanup);
    }


    /// <summary>
    /// This function cleans up the tile objects and tile renderer so since this function is not a constructor, this function is used before the
    /// setup tile data function is called.
    /// </summary>
    public void CleanupTile()
    {
        // Tiles inherently reactivate the tile renderer, this can be overidden in the setup tile function.
        if (tileRenderer.enabled == false) {
            // SetupTile may disable the renderer again for blocked tiles that hold objects.
            tileRenderer.enabled = true;
        }

        // if the tile has a card on it, destroy it then clear out the reference.
        if (OBJOnTile != null)
        {
            // Destroy is deferred to the end of the frame. Clearing the reference right away means
            // a SetupTile in the same frame starts with null.
            GameObject.Destroy(OBJOnTile.gameObject);
            OBJOnTile = null;
        }

        // if the tile has an item that can be collected by the cards on it, destroy it then clear out the reference
        if (PickupableOnTile != null)
        {
            GameObject.Destroy(PickupableOnTile.gameObject);
            PickupableOnTile = null;
        }

        // if the tile has spawned any kind of prefabs on it at startup, destroy those
        if (gameObjectsToCleanup.Count > 0)
        {
            // Destroy does not change the list, so it is cleared afterwards to leave it empty for
            // the next level.
            for (int x = gameObjectsToCleanup.Count - 1; x >= 0; x--)
            {
                GameObject.Destroy(gameObjectsToCleanup[x]);
            }
            gameObjectsToCleanup.Clear(); // then clear the list.
        }
    }

    /// <summary>
    /// Wrapper around the prefab spawn functionality.  Spawns the prefab as a child of this tile
    /// and places it at the tile's local origin.
    /// </summary>
    /// <param name="prefabToSpawn">The prefab to spawn on the tile.</param>
    /// <returns>returns the spawned object from the prefab that was passed in.</returns>
    public GameObject SpawnPrefabOnTile(Object prefabToSpawn)
    {
        // Instantiate returns the same kind of object it is given, so prefabToSpawn must be a
        // GameObject asset. Anything else makes the cast give null.
        GameObject spawnedObject = Instantiate(prefabToSpawn, this.transform) as GameObject;
        spawnedObject.transform.localPosition = new Vector3(0, 0, 0);
        return spawnedObject;
    }

    /// <summary>
    /// The tile handles dispatching out messages to whatever object is on top of it.
    /// </summary>
    /// <param name="pickupAble"></param>
    public void CheckTileWithPickupable(Pickupable pickupAble)
    {
        PickupableOnTile = pickupAble;

        // if the tile effect is affected by a pickupable object, call the specific functions here:
        if (tileEffect == TileEffect.PressurePad || tileEffect == TileEffect.FireTriggeringPressurePad)
        {
            // Both pad effects are reached through PressurePad, so the fire pad prefab must also
            // expose a PressurePad component.
            GetComponentInChildren<PressurePad>().OnPadStateChanged();
        }
    }
    /// <summary>
    /// Counterpart to CheckTileWithPickupable, so pads can release when an object leaves the tile.
    /// </summary>
    public void OnCheckObjBeingRemovedFromTile()
    {
        // if the tile effect is affected by a pickupable object, call the specific functions here:
        if (tileEffect == TileEffect.PressurePad || tileEffect == TileEffect.FireTriggeringPressurePad)
        {
            GetComponentInChildren<PressurePad>().OnPadStateChanged();
        }
    }

    /// <summary>
    /// Checks the current tile against the enemy on this tile -- not implemented right now.
    /// </summary>
    /// <param name="enemy"></param>
    public void CheckTileWithEnemy(Enemy enemy)
    {
    }

    /// <summary>
    /// This function is called on each turn in the GameBoard.cs class. it goes through a checklist of possible things that could be on this
    /// tile such as an exit point, start point, or a tile effect, then handles them.
    /// </summary>
    /// <param name="player">The player object on this tile.</param>
    public void CheckTileWithPlayer(Player player)
    {
        // Handles if the tile is an end point tile
        if (tileType == TileType.End) {

            // determines if the player is on the end to complete the level
            if (player.cardRank == Singleton<GameBoard>.Instance.endCard.cardRank &&
                player.cardSuit == Singleton<GameBoard>.Instance.endCard.cardSuit &&
                player.IsCardSideways == Singleton<GameBoard>.Instance.endCard.IsCardSideways &&
                player.IsCardFlippedOnX == player.IsCardFlippedOnY && // we cant use IsCardFlippedOnX == false because when the player is horizontal, both of those properties are true
                !player.IsPlayerRespawning &&
                !player.didPlayerDieOnThisFrame) 
            {

                if (unlockDoor)
                {
                    // Sounds play only when an AudioEvent is assigned. The same holds for
                    // climbStairs below.
                    var levelCompleteSound = AudioSourceSpawner.Instance.SpawnAudioSource(unlockDoor.GetAudioClip(), 2.0f, -1, -1);
                }

                // if they are in the middle of doing somethign that needs to end at the end of a level
                // like picking something up or dashing, reset it
                if (player.IsPlayerPickingUp)
                {
                    // An in-progress pickup or dash is ended before completion, so it does not
                    // carry into the completed state.
                    player.DropBlocks();
                }
                if (player.IsPlayerDashing)
                {
                    player.StopDash();
                }

                // they made it!
                tileRenderer.color = Color.green;
                
                // They save the end card, just make it invisible and attached to the player forever
                Singleton<GameBoard>.Instance.endCard.gameObject.SetActive(false);
                // This must be set before the player leaves, because RemovePlayerFromTile checks
                // it to keep the green colour instead of reverting to yellow.
                Singleton<GameBoard>.Instance.IsCurrentLevelCompleted = true;
                Singleton<GameBoard>.Instance.exitTile.IsTileUnlocked = true;

                Singleton<UIManager>.Instance.tutorialTextTyper.TypeOutText(System.String.Empty, -1);

                // The state change comes last, after the board, exit and tutorial text have been
                // updated.
                GameStateManager.Instance.SetState(new LevelCompleteState());
            }
            else
            {
                // Red marks a mismatched card on the goal. It is reset to yellow when the player
                // leaves an uncompleted end tile.
                tileRenderer.color = Color.red;
            }

        } 
        else if (tileType == TileType.Exit) // if the player finds the exit without beating the boss. They are teleported back to Hub.
        {

            if (climbStairs)
            {
                var climbStairsAudio = AudioSourceSpawner.Instance.SpawnAudioSource(climbStairs.GetAudioClip(), 2.0f, -1, -1);
            }
            // The hub rank is recorded before NextLevel, so the transition sees the current rank.
            GameStats.Instance.UpdateHubCardRank(player.cardRank);
            Singleton<UIManager>.Instance.NextLevel();
        }
        else if (IsTileTypeAnEntrance(tileType)) // enter the open area: Diamond, Club, Spade, Heart
        {
            Singleton<UIManager>.Instance.HideHubCardsDisplayer();
            Singleton<UIManager>.Instance.ShowCurrentCardAndSuitAbilities();
            // OBJOnTile holds the AreaEntrance assigned in SetupTile for entrance tile types.
            GameStats.Instance.ChangeCurrentSuitArea(((AreaEntrance)OBJOnTile).areaToEnter);
            if (climbStairs)
            {
                var climbStairsAudio = AudioSourceSpawner.Instance.SpawnAudioSource(climbStairs.GetAudioClip(), 2.0f, -1, -1);
            }
            Singleton<UIManager>.Instance.GoToNextLevelAfterEnteringAnEntranceFromHubLevel(tileType);
        }
        else if (OBJOnTile != null)
        {
            // handle collecting a new card, this will either give us a new level and tile, or place the card on the hand display on top and handle swaps and everything.
            BaseCard card = OBJOnTile.GetComponent<BaseCard>();
            if (card != null)
            {
                card.OnCollectCard(player);
            }
        }



        // Checks the current tile effect - If the tile effect is an enter effect, we have to change the area
        // and handle the transition.
        if(IsTileEffectTypeAnEnterEffect())
        {
            // always enable the suit selector if it is disabled;
            Singleton<GameBoard>.Instance.player.suitSelector.ClearDisabledAbilities();
            // The effect checks below run even after the End, Exit or entrance branches above.
            Singleton<UIManager>.Instance.OnPlayerLandsOnTileEffectEnterEffect(tileEffect);
        }
        else if (tileEffect == TileEffect.PressurePad || tileEffect == TileEffect.FireTriggeringPressurePad)
        {
            GetComponentInChildren<PressurePad>().OnPadStateChanged();
        }
        else // Handle the rest of the tile effect, which are spell effects from the respective cards.
        {
            // Every other effect, including NoEffect, clears the hub text and any disabled
            // abilities.
            Singleton<UIManager>.Instance.ClearHubText();

            if(tileEffect == TileEffect.Rotator)
            {
                Singleton<GameBoard>.Instance.player.suitSelector.ClearDisabledAbilities();
                player.TriggerCardRotation();
            }
            else if(tileEffect == TileEffect.NoRedAbilitiesEffect)
            {
                Singleton<GameBoard>.Instance.player.suitSelector.ClearDisabledAbilities();
                // Clearing first means only red abilities end up disabled, not red and white left
                // over from an earlier tile.
                Singleton<GameBoard>.Instance.player.suitSelector.DisableRedAbilities();
            }
            else if(tileEffect == TileEffect.NoWhiteAbilitesEffect)
            {
                Singleton<GameBoard>.Instance.player.suitSelector.ClearDisabledAbilities();
                Singleton<GameBoard>.Instance.player.suitSelector.DisableWhiteAbilities();
            }
            else
            {
                Singleton<GameBoard>.Instance.player.suitSelector.ClearDisabledAbilities();
            }
        }
    }

    public void RemovePlayerFromTile(Player player)
    {
        // if we are removing the player from a tile while not being in the middle of a level, clear the color.
        // This can be changed later if we want to do animations reversing fill colors or whatever, but
        // determining if we need to clear the color in the first place still needs to be determiend.
        if (tileType == TileType.End)
        {
            // This returns early, so the pressure pad check below never runs for an uncompleted
            // end tile.
            if (!Singleton<GameBoard>.Instance.IsCurrentLevelCompleted)
            {
                tileRenderer.color = Color.yellow;
                return;
            }
            
        }
        
        if(tileEffect == TileEffect.PressurePad || tileEffect == TileEffect.FireTriggeringPressurePad)
        {
            var pad = GetComponentInChildren<PressurePad>();
            // Only a pad that is currently pressed is notified, so leaving an unpressed pad does
            // not change it.
            if (pad.IsPadPressed)
            {
                pad.OnPadStateChanged();
            }
        }
        
    }

    public override string ToString()
    {
        // Example: "X: 3 Y: 4 Type: Blocked".
        return "X: " + x + " Y: " + y + " Type: " + tileType;
    }

}
