using System.Collections.Generic;
using InControl;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD's row of four ability cards. The lists are in SUIT order: spades, hearts, clubs,
/// diamonds.
/// </summary>
public class SuitSelector : MonoBehaviour
{
    public List<Image> abilityCards;
    public List<Text> abilityPrompts;

    // The first binding of each ability in PlayerActions, in SUIT order.
    private readonly string[] keyboardPrompts = { "Space", "E", "Q", "Left Shift" };
    private readonly string[] controllerPrompts = { "B", "Y", "X", "A" };

    private bool[] disabledAbilities = new bool[4];
    private bool[] highlightedAbilities = new bool[4];

    private void OnEnable()
    {
        RefreshSuitSelectorControls();
    }

    /// <summary>
    /// The unlocks are kept in the save; NONE is never unlocked.
    /// </summary>
    public bool IsSuitUnlocked(SUIT suit)
    {
        SaveData data = SaveManager.Instance.mySaveData;
        if (data == null)
        {
            return false;
        }

        switch (suit)
        {
            case SUIT.SPADES:
                return data.isSpadeAbilityUnlocked;
            case SUIT.HEARTS:
                return data.isHeartAbilityUnlocked;
            case SUIT.CLUBS:
                return data.isClubAbilityUnlocked;
            case SUIT.DIAMONDS:
                return data.isDiamondAbilityUnlocked;
            default:
                return false;
        }
    }

    public void UnlockSuit(SUIT suit)
    {
        SaveData data = SaveManager.Instance.mySaveData;
        if (data == null)
        {
            return;
        }

        if (suit == SUIT.SPADES)
        {
            data.isSpadeAbilityUnlocked = true;
        }
        else if (suit == SUIT.HEARTS)
        {
            data.isHeartAbilityUnlocked = true;
        }
        else if (suit == SUIT.CLUBS)
        {
            data.isClubAbilityUnlocked = true;
        }
        else if (suit == SUIT.DIAMONDS)
        {
            data.isDiamondAbilityUnlocked = true;
        }
        SaveManager.Instance.Save();
        RefreshAbilityCards();
    }

    /// <summary>
    /// An ability can be used when its suit is unlocked and no tile effect disables it.
    /// </summary>
    public bool CanUseSuitAbility(SUIT suit)
    {
        return IsSuitUnlocked(suit) && !disabledAbilities[(int)suit];
    }

    public void ClearDisabledAbilities()
    {
        for (int i = 0; i < disabledAbilities.Length; i++)
        {
            disabledAbilities[i] = false;
        }
        RefreshAbilityCards();
    }

    public void DisableRedAbilities()
    {
        disabledAbilities[(int)SUIT.HEARTS] = true;
        disabledAbilities[(int)SUIT.DIAMONDS] = true;
        RefreshAbilityCards();
    }

    public void DisableWhiteAbilities()
    {
        disabledAbilities[(int)SUIT.CLUBS] = true;
        disabledAbilities[(int)SUIT.SPADES] = true;
        RefreshAbilityCards();
    }

    /// <summary>
    /// Marks the ability as in use, e.g. while the spaderang is out.
    /// </summary>
    public void EnableHighlightForSuit(SUIT suit)
    {
        highlightedAbilities[(int)suit] = true;
        RefreshAbilityCards();
    }

    public void DisableHighlightForSuit(SUIT suit)
    {
        highlightedAbilities[(int)suit] = false;
        RefreshAbilityCards();
    }

    /// <summary>
    /// Each prompt shows the key or the controller button, after the input used last.
    /// </summary>
    public void RefreshSuitSelectorControls()
    {
        string[] prompts = GameStats.Instance.currentControlType == BindingSourceType.KeyBindingSource ? keyboardPrompts : controllerPrompts;
        for (int i = 0; i < abilityPrompts.Count; i++)
        {
            abilityPrompts[i].text = prompts[i];
        }
        RefreshAbilityCards();
    }

    private void RefreshAbilityCards()
    {
        // Locked cards are hidden, disabled ones greyed out and ones in use highlighted.
        for (int i = 0; i < abilityCards.Count; i++)
        {
            abilityCards[i].gameObject.SetActive(IsSuitUnlocked((SUIT)i));
            if (disabledAbilities[i])
            {
                abilityCards[i].color = Color.gray;
            }
            else if (highlightedAbilities[i])
            {
                abilityCards[i].color = Color.yellow;
            }
            else
            {
                abilityCards[i].color = Color.white;
            }
        }
    }
}
