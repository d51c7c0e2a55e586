using UnityEngine;

/* This class has all the details a card can have i.e. Rank, Suit and if its sideways */
[System.Serializable]
public class CardDetail {

	public RANK cardRank;
	public SUIT cardSuit;
	public bool IsCardSideways;

    public CardDetail()
    {
        cardRank = RANK.TWO;
        cardSuit = SUIT.NONE;
        IsCardSideways = false;
    }

    public CardDetail(RANK rank, SUIT suit)
    {
        cardRank = rank;
        cardSuit = suit;
        IsCardSideways = false;
    }

	public CardDetail(Card card)
	{
		cardRank = card.cardRank;
		cardSuit = card.cardSuit;
		IsCardSideways = card.IsCardSideways;
	}

	public CardDetail CopyDetails()
	{
		return new CardDetail { cardRank = cardRank, cardSuit = cardSuit, IsCardSideways = IsCardSideways };
	}
	
    /* Func: Takes the corresponding enum changes from and sets up the card's details */
	public void ConvertFrom(CardRankDifference cardRankDif, SuitDifference suitDifference, bool isSideways, Card startingCard)
    {
        // Builds the goal card from a starting card plus the level's rank and suit changes.
        IsCardSideways = isSideways;

		if (cardRankDif == CardRankDifference.NoChange)
		{
			cardRank = startingCard.cardRank;
		}
		else
		{
			int rankValue = (int)startingCard.cardRank;

            if(cardRankDif == CardRankDifference.Minus3)
            {
                rankValue -= 3;
            }

            if (cardRankDif == CardRankDifference.Minus2)
            {
                rankValue -= 2;
            }

			if (cardRankDif == CardRankDifference.Minus1)
			{
				rankValue -= 1;
			}

			if (cardRankDif == CardRankDifference.Plus1)
			{
				rankValue += 1;
			}

            if (cardRankDif == CardRankDifference.Plus2)
            {
                rankValue += 2;
            }

            if (cardRankDif == CardRankDifference.Plus3)
            {
                rankValue += 3;
            }

			// when the suit difference is a number add 13 if the answer is negative
			if (rankValue < 0)
			{
				// If TWO is 0, TWO minus 3 gives -3 + 13 = 10; above ACE wraps the same way.
				rankValue = rankValue + 13;
			}
			else if (rankValue > 12)
			{
				rankValue = rankValue - 13;
			}

			cardRank = (RANK)rankValue;
		}

		if (suitDifference == SuitDifference.NoChange)
		{
			cardSuit = startingCard.cardSuit;
		}
		else
        {
            if (suitDifference == SuitDifference.ChangeToClub)
            {
                cardSuit = SUIT.CLUBS;
            }

            if (suitDifference == SuitDifference.ChangeToDiamond)
            {
                cardSuit = SUIT.DIAMONDS;
			}

            if (suitDifference == SuitDifference.ChangeToHeart)
			{
				cardSuit = SUIT.HEARTS;
			}

            if (suitDifference == SuitDifference.ChangeToSpade)
			{
				cardSuit = SUIT.SPADES;
            }
        }
    }

}
