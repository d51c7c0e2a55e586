using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tile of level data; connectedTiles are board coordinates (x row, y column).
/// </summary>
[System.Serializable]
public class LevelTile
{
	public TileType tileType;
	public TileEffect tileEffect;
	public Object objOnTilePrefab;
	public List<EnemyDetail> enemies = new List<EnemyDetail>();
	public List<Vector2> connectedTiles = new List<Vector2>();
}
