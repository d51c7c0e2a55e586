/*
 * A tile object whose open flag mirrors its tile's unlocked flag. Opening and closing set both
 * flags together and fire the matching animator trigger.
 */
using UnityEngine;

public class Gate : BaseObjectOnTile
{
	public Animator gateAnimator;

	public bool IsOpen { get; set; }

	public virtual void OpenGate()
	{
		IsOpen = (CurrentTile.IsTileUnlocked = true);
		gateAnimator.SetTrigger("OpenGate");
	}

	public virtual void CloseGate()
	{
		IsOpen = (CurrentTile.IsTileUnlocked = false);
		gateAnimator.SetTrigger("CloseGate");
	}
}
