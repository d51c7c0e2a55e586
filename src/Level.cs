using System.Collections.Generic;

/// <summary>
/// A level's tile data, row by row (GameBoard.ROWS rows of GameBoard.COLUMNS tiles).
/// </summary>
[System.Serializable]
public class Level
{
	public List<LevelRow> rows = new List<LevelRow>();
}
