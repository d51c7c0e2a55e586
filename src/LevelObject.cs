using UnityEngine;

/* This class has all the details of the level i.e. leveldata, card details, and more */
[CreateAssetMenu(fileName = "Level", menuName = "Create New Level")]
public class LevelObject : ScriptableObject
{

	public bool shouldOverridePlayerCard;
    /// <summary>
    /// Used when shouldOverridePlayerCard is set, and always on the first level of an area.
    /// </summary>
    public CardDetail playerCard;
    public CardRankDifference cardRankDifference;
    public SuitDifference cardSuitDifference;

    public bool IsEndCardSideways = false;
	public string tutorialTextForLevel;

    /// <summary>
    /// -1 is the default image index.
    /// </summary>
    public int tutorialImageIndex = -1;
    public Level data;

}
