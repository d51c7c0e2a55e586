/*
 * A switch hit by the spaderang that controls either a Gate on its connected tile or the Laser at
 * that tile's coordinates. For a gate, each hit toggles it open or closed. For a laser, each hit
 * starts it and schedules OnDisableLaser after 3 seconds, which forces the laser off and turns the
 * switch off. A repeat hit while the laser is on only restarts that timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Switch : BaseObjectOnTile
{
	public AudioEvent switchHit;

	public Sprite switchOff;

	public Sprite switchOn;

	private Tile connectedTile;

	private Gate gateToControl;

	private Laser laser;

	private bool didBossHitLaser;

	public bool IsSwitchOn { get; set; }

	public void SetupSwitch(Tile tileToConnectTo)
	{
		connectedTile = tileToConnectTo;
	}

	public void OnSpaderangHitSwitch()
	{
		// Cancels any pending Invoke of this same method.
		CancelInvoke("OnSpaderangHitSwitch");
		if (gateToControl == null)
		{
			gateToControl = connectedTile.GetComponentInChildren<Gate>();
			// A Gate takes priority. While no Gate child exists, gateToControl stays null, so the
			// laser lookup and the timer cancel run again on every hit.
			if (gateToControl == null)
			{
				laser = GetLaserToControl();
				CancelOnDisableLaser();
			}
		}
		if (IsSwitchOn)
		{
			AdvancedSoundManager.Instance.PlayAudioEventOn(switchHit, m_gcObjAudioSource, false);
			if (gateToControl != null)
			{
				gateToControl.CloseGate();
				IsSwitchOn = false;
				spriteRenderer.sprite = switchOff;
			}
			else
			{
				TriggerLaser();
				IsSwitchOn = true;
				spriteRenderer.sprite = switchOn;
			}
		}
		else
		{
			AdvancedSoundManager.Instance.PlayAudioEventOn(switchHit, m_gcObjAudioSource, false);
			if (gateToControl != null)
			{
				gateToControl.OpenGate();
			}
			else
			{
				TriggerLaser();
			}
			IsSwitchOn = true;
			spriteRenderer.sprite = switchOn;
		}
	}

	private Laser GetLaserToControl()
	{
		List<Laser> lasers = new List<Laser>(UnityEngine.Object.FindObjectsOfType<Laser>());
		// Keeps only lasers sitting on the connected tile's coordinates; lasers[0] throws if none
		// match.
		lasers.RemoveAll((Laser x) => x.CurrentTile.x != connectedTile.x || x.CurrentTile.y != connectedTile.y);
		return lasers[0];
	}

	private void TriggerLaser()
	{
		// Only switching on lifts the forced stop; when already on, this call just restarts the
		// 3-second timer.
		if (!IsSwitchOn)
		{
			laser.DisableShouldForceLaserToStop();
		}
		CancelOnDisableLaser();
		Invoke("OnDisableLaser", 3f);
	}

	public void CancelOnDisableLaser()
	{
		CancelInvoke("OnDisableLaser");
	}

	public void BrieflyShowLaser()
	{
		// Schedules a shutdown after 0.15 s without cancelling any shutdown already pending.
		Invoke("OnDisableLaser", 0.15f);
	}

	/// <summary>
	/// Plays the hit sound again, forces the laser off and shows the switch as off, whether reached
	/// from the timer or from BrieflyShowLaser.
	/// </summary>
	public void OnDisableLaser()
	{
		AdvancedSoundManager.Instance.PlayAudioEventOn(switchHit, m_gcObjAudioSource, false);
		DisableLaser();
		IsSwitchOn = false;
		spriteRenderer.sprite = switchOff;
	}

	private void DisableLaser()
	{
		laser.ForceLaserToStop();
	}
}
