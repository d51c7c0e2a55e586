/*
 * Each time it is enabled, sets one card image per suit: a placeholder sprite if the player has
 * not unlocked that suit, otherwise the sprite for that suit's current rank taken from the card
 * list the UI manager holds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HubCardsDisplayer : MonoBehaviour
{
    public Image clubCardImage;
    public Image diamondCardImage;
    public Image spadeCardImage;
    public Image heartCardImage;
    public Sprite twoOfNothingCard;
    public List<Sprite> cardSprites;

    private void OnEnable()
    {
        cardSprites = Singleton<UIManager>.Instance.cardSprites;

        if (!Singleton<GameBoard>.Instance.player.suitSelector.IsSuitUnlocked(SUIT.CLUBS))
        {
            clubCardImage.sprite = twoOfNothingCard;
        }
        else
        {
            // The sprite list is read in blocks of 13 per suit, with spades from 0, hearts from
            // 13, clubs from 26 and diamonds from 39, and the rank's integer value added as an
            // offset, so a club rank with value 2 picks index 28.
            clubCardImage.sprite = cardSprites[26 + ((int)GameStats.Instance.CurrentClubRank)];
        }

        if (!Singleton<GameBoard>.Instance.player.suitSelector.IsSuitUnlocked(SUIT.DIAMONDS))
        {
            diamondCardImage.sprite = twoOfNothingCard;
        }
        else
        {
            diamondCardImage.sprite = cardSprites[39 + ((int)GameStats.Instance.CurrentDiamondRank)];
        }

        if (!Singleton<GameBoard>.Instance.player.suitSelector.IsSuitUnlocked(SUIT.SPADES))
        {
            spadeCardImage.sprite = twoOfNothingCard;
        }
        else
        {
            spadeCardImage.sprite = cardSprites[((int)GameStats.Instance.CurrentSpadeRank)];
        }

        if (!Singleton<GameBoard>.Instance.player.suitSelector.IsSuitUnlocked(SUIT.HEARTS))
        {
            heartCardImage.sprite = twoOfNothingCard;
        }
        else
        {
            heartCardImage.sprite = cardSprites[13 + ((int)GameStats.Instance.CurrentHeartRank)];
        }
    }
}
