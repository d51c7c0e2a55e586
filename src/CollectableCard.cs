using UnityEngine;

/// <summary>
/// A card on the board that the player collects by landing on it face up in the same orientation:
/// a PlusMinus card changes the player's rank by rankChange, a SuitChange card gives its suit and
/// unlocks that suit's ability.
/// </summary>
public class CollectableCard : Card
{
	public int rankChange;

	public override void OnCollectCard(Player player)
	{
		if (!DoesMeetCriteriaToBeCollectedBy(player))
		{
			return;
		}

		if (cardType == CardType.PlusMinus)
		{
			player.ChangeCardRank(rankChange);
		}
		else if (cardType == CardType.SuitChange)
		{
			player.ChangeCardSuit(cardSuit);
			player.suitSelector.UnlockSuit(cardSuit);
		}

		AdvancedSoundManager.Instance.PlayAudioEventOn(player.cardPickup, player.m_gcObjAudioSource, true);
		Singleton<UIManager>.Instance.SetCurrentCardUI(player);

		// The card leaves the board; the player stands on its tile.
		player.CurrentTile.OBJOnTile = null;
		Destroy(gameObject);
	}
}
