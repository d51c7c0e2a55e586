/*
 * While the trail is enabled, spawns one trail object per frame at the player's position and local
 * rotation. The cast and lookup need cardTrailPrefab to be a GameObject with a CardTrail.
 */
using UnityEngine;

public class CardTrailRenderer : MonoBehaviour
{
	public Player player;
	public Object cardTrailPrefab;

	bool isTrailEnabled;

	/// <summary>
	/// Enables the trail.
	/// </summary>
	public void EnableTrail()
	{
		isTrailEnabled = true;
	}

	/// <summary>
	/// Disables the trail.
	/// </summary>
	public void DisableTrail()
	{
		isTrailEnabled = false;
	}

	void Update()
	{
		if (isTrailEnabled)
		{
            ((GameObject)Instantiate(cardTrailPrefab, player.transform.position, player.transform.localRotation)).GetComponent<CardTrail>().SetCardTrail(player);
        }
	}
}
