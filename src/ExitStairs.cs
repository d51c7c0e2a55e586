using UnityEngine;

/* This class is for the exit tile and the one the player has to trigger to progress to the next level */
public class ExitStairs : MonoBehaviour
{

	public Animator lockedSprite;

	/// <summary>
	/// Plays only the unlock animation on the lock sprite.
	/// </summary>
	public void UnlockExit()
    {
        lockedSprite.Play("UnlockExit");
    }
}
