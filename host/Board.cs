using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Prints the game board as a grid of characters, row 0 at the top (Up moves a row up), with a
/// legend of the characters in use and the player's and the goal's cards.
/// </summary>
static class Board
{
	static readonly Dictionary<char, string> Legend = new Dictionary<char, string>
	{
		['#'] = "wall", ['.'] = "floor", ['S'] = "start", ['G'] = "goal tile", ['E'] = "exit stairs (open)", ['e'] = "exit stairs (locked)",
		['C'] = "clubs entrance", ['D'] = "diamonds entrance", ['P'] = "spades entrance", ['H'] = "hearts entrance", ['B'] = "boss entrance",
		['c'] = "clubs entrance (locked)", ['d'] = "diamonds entrance (locked)", ['p'] = "spades entrance (locked)", ['h'] = "hearts entrance (locked)", ['b'] = "boss entrance (locked)",
		['*'] = "area sign", ['R'] = "rotator", ['n'] = "no red abilities", ['w'] = "no white abilities", ['T'] = "switch", ['t'] = "switch (on)",
		['_'] = "pressure pad", ['='] = "pressure pad (pressed)", ['%'] = "grate", ['/'] = "grate (open)", ['^'] = "fire pad",
		['@'] = "you", ['o'] = "block", ['|'] = "gate", ['+'] = "plus card", ['-'] = "minus card", ['$'] = "suit card",
		['x'] = "scissors", ['f'] = "fire pit", ['~'] = "fire", ['k'] = "crossbow", ['z'] = "buzzsaw", ['q'] = "enemy card",
		['v'] = "spikes (down)", ['V'] = "spikes (up)", ['L'] = "laser", ['M'] = "boss", ['>'] = "arrow", ['a'] = "spaderang",
	};

	/// <summary>
	/// Indexed by the entrance's offset from ClubAreaEntrance, so this order must follow the
	/// entrance values of TileType. Upper case means unlocked and the lower case of each letter
	/// means locked.
	/// </summary>
	static readonly string Entrances = "CDPHB";
	static readonly Dictionary<TileEffect, char> Effects = new Dictionary<TileEffect, char>
	{
		[TileEffect.Rotator] = 'R', [TileEffect.ClubAreaEnter] = '*', [TileEffect.DiamondAreaEnter] = '*', [TileEffect.SpadeAreaEnter] = '*',
		[TileEffect.HeartAreaEnter] = '*', [TileEffect.BossAreaEnter] = '*', [TileEffect.NoRedAbilitiesEffect] = 'n', [TileEffect.NoWhiteAbilitesEffect] = 'w',
		[TileEffect.Switch] = 'T', [TileEffect.PressurePad] = '_', [TileEffect.FireTriggeringPressurePad] = '^',
	};
	/// <summary>
	/// Indexed by the enemy type's int value, so there must be one character per EnemyType value,
	/// in value order. A value past the end throws. The five trailing 'M' entries make the last
	/// five types all print as boss.
	/// </summary>
	static readonly char[] EnemyChars = "xf~kzqvLMMMMM".ToCharArray();

	static char TileChar(Tile tile)
	{
		// Only a blocked tile whose renderer is hidden is a wall; a blocked tile still on show
		// falls through to the checks below.
		if (tile.tileType == TileType.Blocked && !tile.tileRenderer.gameObject.activeSelf) return '#';
		switch (tile.tileType)
		{
			case TileType.Start: return 'S';
			case TileType.End: return 'G';
			case TileType.Exit: return tile.IsTileUnlocked ? 'E' : 'e';
		}
		if (tile.IsTileTypeAnEntrance(tile.tileType))
		{
			char c = Entrances[(int)tile.tileType - (int)TileType.ClubAreaEntrance];
			return tile.IsTileUnlocked ? c : char.ToLower(c);
		}
		// Relies on the grate parts being contiguous in TileEffect, from GratePartTopLeft to
		// GratePartBottomRight.
		if (tile.tileEffect >= TileEffect.GratePartTopLeft && tile.tileEffect <= TileEffect.GratePartBottomRight)
			return tile.GetComponentInChildren<Gate>() != null && tile.GetComponentInChildren<Gate>().IsOpen ? '/' : '%';
		Switch sw = tile.GetComponentInChildren<Switch>();
		if (sw != null) return sw.IsSwitchOn ? 't' : 'T';
		PressurePad pad = tile.GetComponentInChildren<PressurePad>();
		// An unpressed pad falls through to the Effects map and prints as '_' or '^'.
		if (pad != null && pad.IsPadPressed) return '=';
		return Effects.TryGetValue(tile.tileEffect, out char e) ? e : '.';
	}

	static char ObjectChar(GameObject go)
	{
		if (go.GetComponent<Player>() != null) return '@';
		Enemy enemy = go.GetComponent<Enemy>();
		// An enemy that is hidden or fully transparent prints nothing, so the tile beneath it
		// stays visible.
		if (enemy != null && enemy.enemyDetails != null && enemy.spriteRenderer != null && enemy.spriteRenderer.enabled && enemy.spriteRenderer.color.a > 0)
		{
			GroundSpikes spikes = enemy as GroundSpikes;
			return spikes != null && spikes.AreSpikesExtended ? 'V' : EnemyChars[(int)enemy.enemyDetails.enemyType];
		}
		if (go.GetComponent<Pickupable>() != null) return 'o';
		Gate gate = go.GetComponent<Gate>();
		// Grates are left out because TileChar already prints them as '%' or '/'.
		if (gate != null && !(gate is Grate) && !gate.IsOpen) return '|';
		BaseCard card = go.GetComponent<BaseCard>();
		if (card != null && card.cardType == CardType.SuitChange) return '$';
		// Plus and minus cards share one card type, so the sign comes from the object's name
		// prefix. Cards registered as "Minus1".."Minus3" print '-'.
		if (card != null && card.cardType == CardType.PlusMinus) return go.name.StartsWith("Minus") ? '-' : '+';
		if (go.GetComponent<Arrow>() != null && go.GetComponent<Arrow>().arrowRenderer.enabled) return '>';
		Spaderang rang = go.GetComponent<Spaderang>();
		if (rang != null && rang.shouldStartMoving) return 'a';
		// A space means "nothing to draw"; Print skips these.
		return ' ';
	}

	static string CardText(Card card, bool faceUp) => card + (card.IsCardSideways ? ", sideways" : "") + (faceUp ? "" : ", face down");

	public static void Print(StringBuilder sb)
	{
		GameBoard board = Object.FindObjectOfType<GameBoard>();
		// Prints nothing until a level has filled the board, or while the board is hidden.
		if (board == null || board.gameBoard == null || board.gameBoard.Count == 0 || !GameHost.IsShown(board.gameObject)) return;
		char[,] grid = new char[GameBoard.ROWS, GameBoard.COLUMNS];
		List<Tile> tiles = new List<Tile>();
		for (int i = 0; i < GameBoard.ROWS; i++)
			for (int j = 0; j < GameBoard.COLUMNS; j++)
			{
				grid[i, j] = TileChar(board.gameBoard[i][j]);
				tiles.Add(board.gameBoard[i][j]);
			}
		// Objects are placed on the tile nearest to where they are drawn; the player is placed last.
		foreach (GameObject go in Engine.AllObjects.OrderBy(g => g.GetComponent<Player>() != null))
		{
			char c = GameHost.IsShown(go) ? ObjectChar(go) : ' ';
			if (c == ' ') continue;
			Vector3 p = go.transform.position;
			// Squared distance is enough to pick the nearest tile; no square root is needed.
			Tile nearest = tiles.OrderBy(t => (t.transform.position.x - p.x) * (t.transform.position.x - p.x) + (t.transform.position.y - p.y) * (t.transform.position.y - p.y)).First();
			// Tiles are one unit apart, so this keeps only objects within half a unit of a tile
			// centre on both axes. Objects between tiles or off the board are dropped.
			if (Mathf.Abs(nearest.transform.position.x - p.x) <= 0.5f && Mathf.Abs(nearest.transform.position.y - p.y) <= 0.5f)
				grid[nearest.x, nearest.y] = c;
		}
		HashSet<char> used = new HashSet<char>();
		for (int i = 0; i < GameBoard.ROWS; i++)
		{
			sb.Append("  ");
			for (int j = 0; j < GameBoard.COLUMNS; j++)
			{
				sb.Append(grid[i, j]);
				used.Add(grid[i, j]);
			}
			sb.AppendLine();
		}
		// The legend follows Legend's declared order and lists only characters on the grid. Walls
		// are left out.
		sb.Append("  ").AppendLine(string.Join(", ", Legend.Where(l => used.Contains(l.Key) && l.Key != '#').Select(l => l.Key + " " + l.Value)));
		Player player = board.player;
		// The player is face up when both flip flags agree; flipped on both axes counts as face up
		// again.
		sb.Append("  Card: ").AppendLine(CardText(player, player.IsCardFlippedOnX == player.IsCardFlippedOnY));
		if (GameHost.IsShown(board.endCard.gameObject))
			sb.Append("  Goal: ").AppendLine(CardText(board.endCard, true));
	}
}
