/*
 * One serializable row of level tiles; the indexer reaches the list by column, so rows[i][j] reads
 * a tile.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelRow
{
	public List<LevelTile> levelTilesInRow;

    public LevelRow()
    {
        levelTilesInRow = new List<LevelTile>();
    }

    public LevelTile this[int key]
    {
        get { return levelTilesInRow[key]; }
        set { levelTilesInRow[key] = value; }
    }
}
