/*
 * Sets isUnlocked from GameStats for areaToEnter and shows spriteRenderer only while the area
 * stays locked; UnlockExit separately plays the "UnlockExit" state on lockedSprite.
 */
using UnityEngine;

public class AreaEntrance : BaseObjectOnTile
{
    public bool isUnlocked;
    public Areas areaToEnter;
    public Animator lockedSprite;

    public void SetupAreaEntrance()
    {
        isUnlocked = GameStats.Instance.IsAreaUnlocked(areaToEnter);

        if (isUnlocked)
        {
            spriteRenderer.enabled = false;
        }
        else
        {
            spriteRenderer.enabled = true;
        }
    }

    public void UnlockExit()
    {
        lockedSprite.Play("UnlockExit");
    }
}
