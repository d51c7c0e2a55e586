/*
 * A serializable list of tiles. Its int indexer reads and writes tilesInRow directly, so an
 * out-of-range key throws just as List does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Row
{
	public List<Tile> tilesInRow;

	[HideInInspector]
	public string name = "Row";

	public Row()
	{
		tilesInRow = new List<Tile>();
	}

	public Tile this[int key]
	{
		get
		{
			return tilesInRow[key];
		}
		set
		{
			tilesInRow[key] = value;
		}
	}
}
