/*
 * A pressure pad that acts only on its first press. That press spawns a fire ember on each board
 * tile from a list set up earlier, shows the pressed sprite and opens every Gate in the scene.
 * This override has no release branch, so once IsPadPressed is true, further state changes do
 * nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FireTriggeringPressurePad : PressurePad
{
	public UnityEngine.Object fireEmberToSpawn;

	private List<Vector2> tilesToSpawnFireOn;

	/// <summary>
	/// Must be called before the pad is pressed. The list is kept by reference, and its Vector2
	/// components are truncated to int tile coordinates.
	/// </summary>
	public void SetupTilesToSpawnFireOn(List<Vector2> tiles)
	{
		tilesToSpawnFireOn = tiles;
	}

	public override void OnPadStateChanged()
	{
		if (!IsPadPressed)
		{
			AdvancedSoundManager.Instance.PlayAudioEventOn(OnPressedAudioEvent, m_gcObjAudioSource);
			// One shared detail with an empty waypoint list is passed to every spawned ember.
			EnemyDetail enemyDetail = new EnemyDetail(EnemyType.FireEmber, new List<EnemyWayPoint>());
			for (int i = 0; i < tilesToSpawnFireOn.Count; i++)
			{
				FireEmber fireEmber = (UnityEngine.Object.Instantiate(fireEmberToSpawn, Singleton<GameBoard>.Instance.GetTile((int)tilesToSpawnFireOn[i].x, (int)tilesToSpawnFireOn[i].y).transform) as GameObject).GetComponent<FireEmber>();
				fireEmber.SetupEnemy(enemyDetail);
				fireEmber.SetObjectPositionOn(Singleton<GameBoard>.Instance.GetTile((int)tilesToSpawnFireOn[i].x, (int)tilesToSpawnFireOn[i].y));
				// The tile object is made active but its renderer is hidden, and the ember is
				// registered with the tile for cleanup.
				fireEmber.CurrentTile.gameObject.SetActive(true);
				fireEmber.CurrentTile.tileRenderer.enabled = false;
				fireEmber.CurrentTile.AddGameObjectToCleanup(fireEmber.gameObject);
			}
			IsPadPressed = true;
			spriteRenderer.sprite = pressed;
			foreach (Gate gate in UnityEngine.Object.FindObjectsOfType<Gate>())
			{
				gate.OpenGate();
			}
		}
	}
}
