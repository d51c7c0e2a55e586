/*
 * Holds the 9 by 13 grid of scene Tiles and loads LevelObject data into it. Awake binds child
 * Tiles into rows. SetupBoardForInGame picks the level for GameStats.currentArea and currentLevel,
 * and routes to the hub or to game over once an area's list is used up. SetupBoard clears and
 * refills every tile, recenters the board, wires boss objects and derives the end card from the
 * player's card. StartNextLevel advances currentLevel for the next setup call, and the Check
 * methods answer movement queries with x as the row and y as the column.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameBoard : Singleton<GameBoard> {

    #region variables
    public int currentLevel = 0;
    public Player player;
	public Card endCard;
    public ExitStairs exit;
    public Tile exitTile;

	public List<Row> gameBoard;

    #region Hub level
    public LevelObject hubLevel;
    #endregion

    #region Menu Level
    public LevelObject mainMenuLevel;
    #endregion

    #region Tutorial Levels
    public List<LevelObject> tutorialLevels;
    #endregion

	#region Club Levels
	public List<LevelObject> clubLevels;
	#endregion

	#region Diamond Levels
	public List<LevelObject> diamondLevels;
	#endregion

	#region Spade Levels
	public List<LevelObject> spadeLevels;
	#endregion

	#region Heart Levels
	public List<LevelObject> heartLevels;
	#endregion

    #region Boss Levels
    public LevelObject finalBossLevel;
    #endregion

    private List<LevelObject> allLevels;

    public bool IsCurrentLevelCompleted { get; set; }

    //dimensions 9 x 13
    public const int ROWS = 9;
    public const int COLUMNS = 13;
    #endregion


    // Use this for initialization
    void Awake () {
		gameBoard = new List<Row>();
		// Children must be ordered row by row: child COLUMNS * i + j is row i, column j, so row 1,
		// column 0 is child 13.
		for (int i = 0; i < ROWS; ++i) {
			gameBoard.Add (new Row ());
			for (int j = 0; j < COLUMNS; ++j) {
				gameBoard [i].tilesInRow.Add (transform.GetChild(COLUMNS * i + j).GetComponent<Tile>());
				gameBoard [i] [gameBoard [i].tilesInRow.Count - 1].x = i;
				gameBoard [i] [gameBoard [i].tilesInRow.Count - 1].y = j;
			}
		}

        allLevels = new List<LevelObject>();
        allLevels.AddRange(tutorialLevels);
        allLevels.Add(hubLevel);
        allLevels.Add(finalBossLevel);
	}

    public void StartNextLevel()
    {
        // If the move stick is held as the level ends, the player is told to stop taking input.
        if(player.playerActions.JoyStick_Move.IsPressed)
        {
            player.ForceStopInput = true;
        }

        IsCurrentLevelCompleted = false;
        endCard.gameObject.SetActive(true);
        AnalyticsManager.OnLevelComplete(currentLevel);
        currentLevel++;
    }

    public void SetupBoardForInGame()
    {
        if(player.IsCardSideways)
        {
            player.IsCardSideways = false;
        }

        player.HasPlayerStartedMoving = false;

        // DidReachEndOfLevels returns true for any area it does not list, so the hub area always
        // lands here and is rebuilt as the hub.
        if(DidReachEndOfLevels(GameStats.Instance.currentArea))
        {
            // Boss has a single level, so finishing it (currentLevel 1) ends the game instead of
            // returning to the hub.
            if(GameStats.Instance.currentArea == Areas.Boss)
            {
                Singleton<GameStateManager>.Instance.SetState(new GameOverState());
                return;
            }

            SetupBoardForHub();
            return;
        }

        if (GameStats.Instance.currentArea == Areas.Spade)
        {
            SetupBoardForSuitLevels(SUIT.SPADES, spadeLevels[currentLevel]);
        }
        else if (GameStats.Instance.currentArea == Areas.Heart)
        {
            SetupBoardForSuitLevels(SUIT.HEARTS, heartLevels[currentLevel]);
        }
        else if (GameStats.Instance.currentArea == Areas.Club)
        {
            SetupBoardForSuitLevels(SUIT.CLUBS, clubLevels[currentLevel]);
        }
        else if (GameStats.Instance.currentArea == Areas.Diamond)
        {
            SetupBoardForSuitLevels(SUIT.DIAMONDS, diamondLevels[currentLevel]);
        }
        else if (GameStats.Instance.currentArea == Areas.Boss)
        {
            SetupBoard(finalBossLevel);
        }
        else
        {
            // Only the tutorial area reaches this branch, because every other unlisted area has
            // already returned above.
            SetupBoard(tutorialLevels[currentLevel]);
        }
    }

    /// <summary>
    /// True once currentLevel has run past the area's level list; with 3 club levels, for example,
    /// the club area ends when currentLevel reaches 3.
    /// </summary>
    private bool DidReachEndOfLevels(Areas currentArea)
    {
        if(currentArea == Areas.Tutorial)
        {
            return currentLevel >= tutorialLevels.Count;
        }
        else if(currentArea == Areas.Club)
        {
            return currentLevel >= clubLevels.Count;
        }
		else if (currentArea == Areas.Diamond)
		{
			return currentLevel >= diamondLevels.Count;
		}
		else if (currentArea == Areas.Spade)
		{
			return currentLevel >= spadeLevels.Count;
		}
		else if (currentArea == Areas.Heart)
		{
			return currentLevel >= heartLevels.Count;
		}
        else if(currentArea == Areas.Boss)
        {
            return currentLevel >= 1;
        }
		
        // Hub and any other area count as finished.
        return true;
    }

    public void SetupBoardForHub()
    {
        Singleton<UIManager>.Instance.HideCurrentCardAndSuitAbilities();
        GameStats.Instance.ChangeCurrentSuitArea(Areas.Hub);
        Singleton<UIManager>.Instance.ShowHubCardsDisplayer();
        player.SetupCard(new CardDetail(RANK.TWO, SUIT.NONE));
        endCard.gameObject.SetActive(false);
        SetupBoard(hubLevel);
    }

    /// <summary>
    /// Builds the player's card from the suit and from the rank GameStats stores for that suit; a
    /// suit outside the four keeps TWO, the default rank from CardDetail().
    /// </summary>
    public void SetupBoardForSuitLevels(SUIT suitToPrepareFor, LevelObject levelToSetup)
    {
        CardDetail detailsToSetup = new CardDetail();
        detailsToSetup.cardSuit = suitToPrepareFor;

        if(suitToPrepareFor == SUIT.CLUBS)
        {
            detailsToSetup.cardRank = GameStats.Instance.CurrentClubRank;
        }
        else if (suitToPrepareFor == SUIT.DIAMONDS)
		{
			detailsToSetup.cardRank = GameStats.Instance.CurrentDiamondRank;
		}
        else if (suitToPrepareFor == SUIT.SPADES)
        {
            detailsToSetup.cardRank = GameStats.Instance.CurrentSpadeRank;
        }
        else if (suitToPrepareFor == SUIT.HEARTS)
		{
			detailsToSetup.cardRank = GameStats.Instance.CurrentHeartRank;
		}

        player.SetupCard(detailsToSetup);
        SetupBoard(levelToSetup);
    }

    /// <summary>
    /// Order matters: every tile is cleaned before any is set up, the board is centered from the
    /// level data, the player card is settled before the end card is derived from it, and the boss
    /// lookups run only after SetupTile has run on every tile.
    /// </summary>
    public void SetupBoard(LevelObject level)
    {
        if (exit != null)
        {
            Destroy(exit.gameObject);
        }
            
        exit = null;
        exitTile = null;

		for (int i = 0; i < ROWS; ++i) {
			for (int j = 0; j < COLUMNS; ++j) {
                gameBoard[i][j].CleanupTile();
			}
		}

        List<LevelRow> rows = level.data.rows;

        int width = 0;
        CenterBoard(ref rows, ref width);

        // The first level (currentLevel 0) always takes the level's player card, as does any level
        // that sets shouldOverridePlayerCard; this can replace the card SetupBoardForSuitLevels
        // just set.
        if (level.shouldOverridePlayerCard || currentLevel == 0)
        {
            player.SetupCard(level.playerCard);
        }


		for (int i = 0; i < ROWS; ++i) {
			for (int j = 0; j < COLUMNS; ++j) {
                gameBoard[i][j].SetupTile(rows[i][j]);
			}
		}

        // Boss wiring needs both the area and the asset name to match, so a renamed level asset
        // skips it.
        if (GameStats.Instance.currentArea == Areas.Club && level.name == "ClubBossLevel")
        {
            ClubBoss clubBossObject = FindObjectOfType<ClubBoss>();

            clubBossObject.SetTopLeftGrate(GameObject.Find("TopLeftGrate").GetComponent<Grate>());
            clubBossObject.SetTopRightGrate(GameObject.Find("TopRightGrate").GetComponent<Grate>());
            clubBossObject.SetBottomLeftGrate(GameObject.Find("BottomLeftGrate").GetComponent<Grate>());
            clubBossObject.SetBottomRightGrate(GameObject.Find("BottomRightGrate").GetComponent<Grate>());
            // Picks the first Gate that is not a Grate: the cast throws InvalidCastException for a
            // plain Gate, and that Gate becomes the final gate.
            Gate[] allGatesInScene = FindObjectsOfType<Gate>();
            for (int allGatesIndex = 0; allGatesIndex < allGatesInScene.Length; allGatesIndex++)
            {
                try
                {
                    Grate testIfItsAGrate = (Grate)allGatesInScene[allGatesIndex];
                }
                catch(System.InvalidCastException)
                {
                    clubBossObject.setFinalGate(allGatesInScene[allGatesIndex]);
                    break;
                }
            }
        }
        else if (GameStats.Instance.currentArea == Areas.Diamond && level.name == "DiamondBossLevel")
        {
			DiamondBoss diamondBossObject = FindObjectOfType<DiamondBoss>();
			diamondBossObject.FindLasersInScene();
        }
        else if (GameStats.Instance.currentArea == Areas.Boss && level.name == "FinalBossLevel")
        {
            FinalBoss finalBossObject = FindObjectOfType<FinalBoss>();
            finalBossObject.FindCrossbowsInScene();
            finalBossObject.HideAllLasers();
        }

        // The end card starts as a copy of the player's current card, then the level's rank
        // difference, suit difference and sideways flag are applied to it.
        CardDetail detailOfEndCard = new CardDetail(player);
		detailOfEndCard.ConvertFrom (level.cardRankDifference, level.cardSuitDifference, level.IsEndCardSideways, player);

		endCard.SetupCard (detailOfEndCard);
        print("END card: " + endCard);

		if (level == mainMenuLevel)
        {
            // The main menu camera is 5.5 units tighter than the width alone gives; for example,
            // width 10 gives size 4.5.
            Singleton<UIManager>.Instance.SetGameCameraOrthographicSize(width - 5.5f);   
        }
        else
        {
            Singleton<UIManager>.Instance.SetGameCameraOrthographicSize(width);   
        }

        Singleton<UIManager>.Instance.SetupTutorialStep(level.tutorialTextForLevel, level.tutorialImageIndex);
    }

    /// <summary>
    /// Finds the bounding box of cells that hold a tile type or an object prefab, then shifts the
    /// board half a unit per unused row or column on each side so the used area sits centered. On
    /// an empty level, the int.MaxValue and int.MinValue sentinels stay in place, every loop skips,
    /// and the board stays at the origin.
    /// </summary>
    private void CenterBoard(ref List<LevelRow> rows, ref int width)
    {
        Vector2 position = new Vector2(0.0f, 0.0f);
        int left = int.MaxValue, right = int.MinValue, bottom = int.MaxValue, top = int.MinValue;
        for(int row = 0; row < ROWS; ++row)
        {
            for(int column = 0; column < COLUMNS; ++column)
            {
                if (gameBoard[row][column] != null)
                {
                    if(rows[row][column].objOnTilePrefab != null || rows[row][column].tileType != TileType.None)
                    {
                        if (row < bottom)
                            bottom = row;

                        if (row > top)
                            top = row;

                        if (column < left)
                            left = column;

                        if (column > right)
                            right = column;
                    }
                }
            }
        }

        // Example: rows 2 to 6 used gives 6 + 4 = 10.
        width = 6 + (top - bottom);

	    const float STEP = 0.5F;
	    // Each unused row below the lowest used index raises y by 0.5, and each unused row past
	    // the highest lowers it; rows 2 to 6 of 9 give +1.0 and -1.0, which leaves y at 0.
	    while (0 < bottom && bottom != int.MaxValue)
	    {
		    position.y += STEP;
		    --bottom;
	    }
	    while (top < (ROWS - 1) && top != int.MinValue)
	    {
		    position.y -= STEP;
		    ++top;
	    }
	    // Columns work the same way with the signs reversed: columns 0 to 8 of 13 leave left at 0
	    // and add four steps on the right, giving x = +2.0.
	    while (0 < left && left != int.MaxValue)
	    {
		    position.x -= STEP;
		    --left;
	    }
	    while (right < (COLUMNS - 1) && right != int.MinValue)
	    {
		    position.x += STEP;
		    ++right;
	    }

        transform.localPosition = position;
    }
    
    /* Func: Is the coordinate within bounds of the game board and can the player move to the end tile? */
    public bool CheckIfTheTileThePlayerIsMovingToIsAnEndTile(int x, int y)
    {
        if (x < 0 || x >= ROWS || y < 0 || y >= COLUMNS) return false;
        // The move ends the level only when rank, suit and sideways all match the end card, the
        // card is flipped on both axes or on neither, and the player is neither respawning nor
        // dying this frame.
        if (gameBoard[x][y].tileType == TileType.End 
            && player.cardRank == endCard.cardRank 
            && player.cardSuit == endCard.cardSuit 
            && player.IsCardSideways == Singleton<GameBoard>.Instance.endCard.IsCardSideways
            && player.IsCardFlippedOnX == player.IsCardFlippedOnY
            && !player.IsPlayerRespawning 
            && !player.didPlayerDieOnThisFrame)
        {
            return true;
        }
        
        return false;
    }

    /* Func: Is the coordinate within bounds of the game board and can the player move to the updated tile? */
    public bool CheckMovePlayerToNextTile(int x, int y)
    {
        if (x < 0 || x >= ROWS || y < 0 || y >= COLUMNS) return false;
        // After the level is completed, only an Exit tile can be entered, whatever it holds.
        if (IsCurrentLevelCompleted)
        {
            if (gameBoard[x][y].tileType == TileType.Exit)
            {
                return true;
            }
            
            return false;
        }

        bool isPickupableOnTile = this.gameBoard[x][y].PickupableOnTile != null;
        // An unlocked tile is open if it holds no block, or holds one while the player is picking
        // up; a locked tile is open only when it holds a block and the player is not picking up.
        if ((gameBoard[x][y].IsTileUnlocked && !isPickupableOnTile)
             || (gameBoard[x][y].IsTileUnlocked && isPickupableOnTile && player.IsPlayerPickingUp) || (!gameBoard[x][y].IsTileUnlocked && isPickupableOnTile && !player.IsPlayerPickingUp))
        {
            return true;
        }

        return false;
    }

    /* Func: Is the coordinate within bounds of the game board and unlocked? */
    public bool CheckMoveToNextTile(int x, int y)
    {
        //check if out of bounds
        if (x < 0 || x >= ROWS || y < 0 || y >= COLUMNS) return false;

        // Unlike the player check, a block on the tile makes it reachable whatever its lock state.
        if (gameBoard[x][y].IsTileUnlocked || gameBoard[x][y].PickupableOnTile != null)
        {
            return true;
        }
        return false;
    }

    /* Func: Get's the tile if the coordinate is within bounds of the game board, else it returns null */
    public Tile GetTile(int x, int y)
    {
        if (x >= 0 && x < ROWS && y >= 0 && y < COLUMNS)
        {
            return gameBoard[x][y];
        }
        return null;
    }

}
