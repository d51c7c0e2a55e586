/*
 * A Gate that animates open and closed and sets IsOpen, but unlike Gate it leaves its tile's
 * unlocked flag unchanged.
 */
using UnityEngine;

public class Grate : Gate
{
	public override void OpenGate()
	{
		IsOpen = true;
		gateAnimator.SetTrigger("OpenGate");
	}

	public override void CloseGate()
	{
		IsOpen = false;
		gateAnimator.SetTrigger("CloseGate");
	}
}
