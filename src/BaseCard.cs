using System.Collections.Generic;
using UnityEngine;

// Base class that implements common logic amongst the cards (selectable, regular, and goal cards)
[System.Serializable]
public class BaseCard : MoveableObjectOnTile
{
	public CardType cardType;

	public List<Sprite> cardSprites;
    public bool IsCardSideways;

    

	// Use this for initialization
	void Awake ()
	{
		// With no sprites set on the prefab, the shared UIManager list is borrowed so an image
		// index can still be resolved.
		if (cardSprites.Count <= 0)
		{
            
            cardSprites = UIManager.Instance.cardSprites;
		}
	}

	/// <summary>
	/// Sets the up card.
	/// </summary>
	/// <param name="details">Details.</param>
	public virtual void SetupCard(CardDetail details)
	{
		// Checked again here since SetupCard can run before this card's Awake.
		if (cardSprites.Count <= 0)
		{
            cardSprites = UIManager.Instance.cardSprites;
		}
	}

	/// <summary>
	/// Does this card meet the criteria to be collected by a specific player.  In our case, is the player orientation the same as the card orientation.
	/// </summary>
	/// <returns><c>true</c>, if meet criteria to be collected by was doesed, <c>false</c> otherwise.</returns>
	/// <param name="player">Player.</param>
	protected override bool DoesMeetCriteriaToBeCollectedBy(Player player)
	{
		// Collectable only when the player's X and Y flip states match each other, which reads as
		// face up after two flips or none, and the sideways state matches this card.
		return player.IsCardFlippedOnX == player.IsCardFlippedOnY && player.IsCardSideways == this.IsCardSideways;
	}

	/// <summary>
	/// Sets the card image.  In the cool down mechanic, we alter the card images to show the remaining cool down.
	/// </summary>
	protected virtual void SetCardImage()
	{

	}

	/// <summary>
	/// Raises the collect card event.
	/// </summary>
	/// <param name="player">Player.</param>
	public virtual void OnCollectCard(Player player)
	{

	}
}
