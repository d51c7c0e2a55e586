using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's card: moves and suit abilities from input, or random moves in AI mode on the main
/// menu.
/// </summary>
public class Player : MovingCard
{
    public PlayerActions playerActions;
    public SuitSelector suitSelector;
    public Spaderang spaderang;
    public CardTrailRenderer cardTrailRenderer;

    public bool isInAIMode;
    public bool didPlayerDieOnThisFrame;

    public bool HasPlayerStartedMoving { get; set; }
    public bool IsPlayerRespawning { get; set; }
    public bool IsPlayerDashing { get; set; }
    public bool IsPlayerPickingUp { get; set; }

    /// <summary>
    /// Input is ignored until the stick is let go.
    /// </summary>
    public bool ForceStopInput { get; set; }

    private const float AI_MOVE_INTERVAL = 1f;
    private const float RESPAWN_DURATION = 1f;

    private bool isInPauseMode;
    private bool isSpaderangOut;
    private float aiMoveTimer;
    private float timeOfDeath;
    private Direction lastMoveDirection = Direction.Up;
    private Tile startingTile;
    private CardDetail startingCardDetail;
    private List<Pickupable> pickedUpBlocks = new List<Pickupable>();

    void Start()
    {
        playerActions = new PlayerActions();
    }

    void Update()
    {
        // Cleared on the first frame after the death.
        if (didPlayerDieOnThisFrame && Time.unscaledTime > timeOfDeath)
        {
            didPlayerDieOnThisFrame = false;
        }

        if (isInAIMode)
        {
            UpdateAIMode();
            return;
        }

        if (ForceStopInput)
        {
            if (playerActions.JoyStick_Move.IsPressed)
            {
                return;
            }
            ForceStopInput = false;
        }

        if (isInPauseMode || IsPlayerRespawning || ShouldNotAllowMovementUpdate())
        {
            return;
        }

        if (playerActions.MoveLeft.WasPressed)
        {
            MoveInDirection(Direction.Left);
        }
        else if (playerActions.MoveRight.WasPressed)
        {
            MoveInDirection(Direction.Right);
        }
        else if (playerActions.MoveUp.WasPressed)
        {
            MoveInDirection(Direction.Up);
        }
        else if (playerActions.MoveDown.WasPressed)
        {
            MoveInDirection(Direction.Down);
        }
        else if (playerActions.UseClubSuitAbility.WasPressed && suitSelector.CanUseSuitAbility(SUIT.CLUBS))
        {
            TriggerCardRotation();
        }
        else if (playerActions.UseDiamondSuitAbility.WasPressed && suitSelector.CanUseSuitAbility(SUIT.DIAMONDS))
        {
            Dash();
        }
        else if (playerActions.UseSpadeSuitAbility.WasPressed && suitSelector.CanUseSuitAbility(SUIT.SPADES))
        {
            ThrowSpaderang();
        }
        else if (playerActions.UseHeartSuitAbility.WasPressed && suitSelector.CanUseSuitAbility(SUIT.HEARTS))
        {
            PickUpOrDropBlocks();
        }
    }

    /// <summary>
    /// About once a second the card makes a random move that the board allows.
    /// </summary>
    private void UpdateAIMode()
    {
        aiMoveTimer += Time.deltaTime;
        if (aiMoveTimer < AI_MOVE_INTERVAL || CurrentTile == null || IsPlayerRespawning || ShouldNotAllowMovementUpdate())
        {
            return;
        }
        aiMoveTimer = 0f;

        List<Direction> allowedDirections = new List<Direction>();
        foreach (Direction direction in new[] { Direction.Down, Direction.Right, Direction.Up, Direction.Left })
        {
            if (CheckIfCanMoveToNextTile(direction, 1))
            {
                allowedDirections.Add(direction);
            }
        }

        if (allowedDirections.Count > 0)
        {
            MoveInDirection(allowedDirections[Random.Range(0, allowedDirections.Count)]);
        }
    }

    /* Func: The player follows the player rule of the board, which also covers picked up blocks and the exit */
    public override bool CheckIfCanMoveToNextTile(Direction direction, int distanceToMove = 1)
    {
        MoveTurn nextTile = new MoveTurn(direction, CurrentTile, distanceToMove);
        return GameBoard.Instance.CheckMovePlayerToNextTile(nextTile.x, nextTile.y);
    }

    private void MoveInDirection(Direction direction)
    {
        lastMoveDirection = direction;
        if (!CheckIfCanMoveToNextTile(direction, 1))
        {
            return;
        }

        // Picked up blocks go one tile the same way, each where it can.
        foreach (Pickupable block in pickedUpBlocks)
        {
            MoveTurn nextTile = new MoveTurn(direction, block.CurrentTile, 1);
            if (GameBoard.Instance.GetTile(nextTile.x, nextTile.y) != null && block.CheckIfPickupableCanMove(nextTile.x, nextTile.y))
            {
                block.MovePickupable(nextTile.x, nextTile.y);
            }
        }

        if (direction == Direction.Left)
        {
            MoveLeft();
        }
        else if (direction == Direction.Right)
        {
            MoveRight();
        }
        else if (direction == Direction.Up)
        {
            MoveUp();
        }
        else if (direction == Direction.Down)
        {
            MoveDown();
        }
    }

    /// <summary>
    /// Club ability and rotator tiles: a quarter turn sideways, or back upright, without moving.
    /// </summary>
    public void TriggerCardRotation()
    {
        RotationType rotation = IsCardSideways ? RotationType.RotateBackToVertical : RotationType.RotateToHorizontal;
        StartCoroutine(ProcessFullObjectMove(new Turn(rotation, Direction.NoDirection)));
    }

    /// <summary>
    /// Diamond ability: slides in the last move's direction as far as the board allows, stopping on
    /// the goal tile when the card matches it.
    /// </summary>
    private void Dash()
    {
        DropBlocks();

        int distance = 0;
        MoveTurn nextTile = new MoveTurn(lastMoveDirection, CurrentTile, 1);
        while (GameBoard.Instance.CheckMovePlayerToNextTile(nextTile.x, nextTile.y))
        {
            distance++;
            if (GameBoard.Instance.CheckIfTheTileThePlayerIsMovingToIsAnEndTile(nextTile.x, nextTile.y))
            {
                break;
            }
            nextTile = new MoveTurn(lastMoveDirection, CurrentTile, distance + 1);
        }

        if (distance <= 0)
        {
            return;
        }

        IsPlayerDashing = true;
        cardTrailRenderer.EnableTrail();
        StartCoroutine(ProcessFullObjectMove(new Turn(RotationType.NoRotation, lastMoveDirection, CurrentTile, distance)));
    }

    public void StopDash()
    {
        IsPlayerDashing = false;
        cardTrailRenderer.DisableTrail();
    }

    /// <summary>
    /// Spade ability: throws the spaderang at the last tile of the board in the last move's
    /// direction. Only one can be out at a time.
    /// </summary>
    private void ThrowSpaderang()
    {
        if (isSpaderangOut)
        {
            return;
        }

        Tile farthestTile = null;
        MoveTurn nextTile = new MoveTurn(lastMoveDirection, CurrentTile, 1);
        for (int distance = 2; GameBoard.Instance.GetTile(nextTile.x, nextTile.y) != null; distance++)
        {
            farthestTile = GameBoard.Instance.GetTile(nextTile.x, nextTile.y);
            nextTile = new MoveTurn(lastMoveDirection, CurrentTile, distance);
        }

        if (farthestTile == null)
        {
            return;
        }

        // The sprite points right at 0 degrees; up and left spin counter-clockwise.
        int rotationAngle = 0;
        int animationSpeed = 1;
        if (lastMoveDirection == Direction.Up)
        {
            rotationAngle = 90;
            animationSpeed = -1;
        }
        else if (lastMoveDirection == Direction.Left)
        {
            rotationAngle = 180;
            animationSpeed = -1;
        }
        else if (lastMoveDirection == Direction.Down)
        {
            rotationAngle = 270;
        }

        isSpaderangOut = true;
        spaderang.gameObject.SetActive(true);
        spaderang.TriggerSpaderang(rotationAngle, this, animationSpeed, farthestTile);
    }

    public void ReturnTheSpaderang()
    {
        isSpaderangOut = false;
        suitSelector.DisableHighlightForSuit(SUIT.SPADES);
        spaderang.gameObject.SetActive(false);
    }

    /// <summary>
    /// Heart ability: picks up the blocks around the card, or lets go of the ones it carries.
    /// </summary>
    private void PickUpOrDropBlocks()
    {
        if (IsPlayerPickingUp)
        {
            DropBlocks();
            return;
        }

        foreach (Pickupable block in GetSurroundingPickupAbles())
        {
            if (block != null)
            {
                block.OnPickUp();
                pickedUpBlocks.Add(block);
            }
        }

        if (pickedUpBlocks.Count > 0)
        {
            IsPlayerPickingUp = true;
            suitSelector.EnableHighlightForSuit(SUIT.HEARTS);
        }
    }

    public void DropBlocks()
    {
        foreach (Pickupable block in pickedUpBlocks)
        {
            if (block != null)
            {
                block.OnLetGo();
            }
        }
        pickedUpBlocks.Clear();
        IsPlayerPickingUp = false;
        suitSelector.DisableHighlightForSuit(SUIT.HEARTS);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Enemy"))
        {
            Enemy enemy = collision.gameObject.GetComponent<Enemy>();
            if (enemy != null)
            {
                enemy.OnCollideWithPlayer(this);
            }
        }
        else if (collision.gameObject.CompareTag("Arrow"))
        {
            collision.gameObject.GetComponent<Arrow>().TriggerBurst();
            Respawn("ARROW");
        }
    }

    /// <summary>
    /// Runs once per death: lasers and spikes keep calling while they touch the card.
    /// </summary>
    public override void Respawn(string causeOfRespawn)
    {
        if (IsPlayerRespawning)
        {
            return;
        }

        IsPlayerRespawning = true;
        didPlayerDieOnThisFrame = true;
        timeOfDeath = Time.unscaledTime;
        print("PLAYER DIED: " + causeOfRespawn);

        DropBlocks();
        StopDash();
        // The move in progress is dropped, so the card does not land on a tile while dead.
        StopAllCoroutines();
        IsObjectMoving = false;
        IsObjectMakingAMove = false;
        isObjectRotating = false;
        MoveQueue = 0;
        TileCurrentlyMovingTo = null;
        TriggerBurst();

        // The main menu's card only comes back; no run is being played.
        if (!isInAIMode)
        {
            PersistentSingleton<AchievementsManager>.Instance.UnlockAchievement(AchievementEnum.GET_FIRST_DEATH);

            if (GameStats.Instance.CurrentGameMode == GameMode.FewestDeaths)
            {
                // Counts the death and restarts the room.
                Singleton<UIManager>.Instance.RestartLevel(true);
                return;
            }

            GameStats.Instance.TotalNumberOfDeathsForCurrentRun++;
        }

        StartCoroutine(RespawnOnStartTile());
    }

    private IEnumerator RespawnOnStartTile()
    {
        yield return new WaitForSeconds(RESPAWN_DURATION);

        CurrentTile.RemovePlayerFromTile(this);
        // Outside Fewest Deaths the room is not restarted: cards taken stay taken, so the card
        // keeps its rank and suit and only turns back as it began the level.
        SetupCard(new CardDetail(cardRank, cardSuit) { IsCardSideways = startingCardDetail.IsCardSideways });
        SetObjectPositionOn(startingTile);
        ResetBurst();
        HasPlayerStartedMoving = false;
        IsPlayerRespawning = false;
    }

    public override void SetupCard(CardDetail details)
    {
        // Card.SetupCard sets the rotation afresh, so the card is face up again.
        IsCardFlippedOnX = false;
        IsCardFlippedOnY = false;
        base.SetupCard(details);
        RememberStartingCard();
        Singleton<UIManager>.Instance.SetCurrentCardUI(this);
    }

    /// <summary>
    /// Called on the level's start tile: the level begins here with the current card.
    /// </summary>
    public override void SetObjectPositionOn(Tile tile)
    {
        base.SetObjectPositionOn(tile);
        // The base clears the rotation, so the flips go with it and a sideways card is turned back.
        IsCardFlippedOnX = false;
        IsCardFlippedOnY = false;
        if (IsCardSideways)
        {
            transform.rotation = Quaternion.Euler(0, 0, -90f);
        }

        startingTile = tile;
        RememberStartingCard();
    }

    private void RememberStartingCard()
    {
        startingCardDetail = new CardDetail(this);
        // The main menu's card does not overwrite the run's saved card.
        if (!isInAIMode)
        {
            PlayerPrefs.SetInt(PlayerPrefKeys.PLAYER_SUIT_KEY, (int)cardSuit);
            PlayerPrefs.SetInt(PlayerPrefKeys.PLAYER_RANK_KEY, (int)cardRank);
        }
    }

    /* Func: Restores the card the level began with, after a room restart reloaded the scene */
    public void LoadPlayer()
    {
        RANK rank = (RANK)PlayerPrefs.GetInt(PlayerPrefKeys.PLAYER_RANK_KEY, (int)cardRank);
        SUIT suit = (SUIT)PlayerPrefs.GetInt(PlayerPrefKeys.PLAYER_SUIT_KEY, (int)cardSuit);
        SetupCard(new CardDetail(rank, suit));
    }

    public void ResetPlayerForMainMenu()
    {
        DropBlocks();
        StopDash();
        ResetBurst();
        IsPlayerRespawning = false;
        HasPlayerStartedMoving = false;
    }

    public void EnterAIMode()
    {
        isInAIMode = true;
        aiMoveTimer = 0f;
        Time.timeScale = 1f;
    }

    public void ExitAIMode()
    {
        isInAIMode = false;
        // The Slow Mo option plays the game at half speed.
        Time.timeScale = PlayerPrefs.GetInt(PlayerPrefKeys.SLOW_MO_MODE_KEY, 0) > 0 ? 0.5f : 1f;
    }

    public void EnterPauseMode()
    {
        isInPauseMode = true;
    }

    public void ExitPauseMode()
    {
        isInPauseMode = false;
    }
}
