/*
 * Stores a card's rank and suit and redraws its sprite after any change to either; the sprite is
 * picked from cardSprites using suit and rank.
 */
using System;
using UnityEngine;

// Base class that implements common logic amongst the concrete cards
[System.Serializable]
public class Card : BaseCard
{
	public RANK cardRank;
	public SUIT cardSuit;

	protected const int RANK_INDEX = 0;
	protected const int SUIT_INDEX = 1;

    public override void SetupCard(CardDetail details)
    {
        base.SetupCard(details);
        this.cardRank = details.cardRank;
        cardSuit = details.cardSuit;
        IsCardSideways = details.IsCardSideways;
		SetCardOrientation();
        SetCardImage();
    }

	private void SetCardOrientation()
	{
		// A sideways card is turned -90 degrees about Z, and any other card is set back to no
		// rotation.
		if (IsCardSideways)
		{
            transform.rotation = Quaternion.Euler(0, 0, -90f);

		}
		else
		{
            transform.rotation = Quaternion.Euler(0, 0, 0);
		}
	}

	public void SetCardRank(RANK rank)
	{
		cardRank = rank;
		SetCardImage();
	}

	/// <summary>
	/// Wraps the rank around thirteen values, once. Rank 11 plus 3 gives 14, which becomes 1, and
	/// rank 0 minus 1 gives -1, which becomes 12.
	/// </summary>
	public void ChangeCardRank(int valueChange)
	{
        int newCardRank = (int)cardRank;
        newCardRank += valueChange;

        if (newCardRank < 0)
		{
            newCardRank += 13;
		}
        else if (newCardRank > 12)
        {
            newCardRank -= 13;
        }

        cardRank = (RANK)newCardRank;
		SetCardImage();
	}

	public virtual void ChangeCardSuit(SUIT suitToChangeTo)
	{
        this.cardSuit = suitToChangeTo;
		SetCardImage();
    }

	/// <summary>
	/// Sets the card image based off the rank and suit of the card
	/// </summary>
	protected override void SetCardImage()
	{
		// Sprites are laid out thirteen per suit, so suit value 2 with rank value 5 selects index
		// 31.
		int imageIndex = ((int)cardSuit * 13) + (int)(cardRank);
        if (spriteRenderer != null){
            spriteRenderer.sprite = cardSprites[imageIndex];
        }
    }
    public override string ToString()
    {
        return cardRank + " of " + cardSuit;
    }
}
