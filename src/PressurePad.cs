/*
 * A tile object that toggles on each state change. Pressing opens a Gate on the connected tile or
 * lets its Laser run; releasing closes the gate or forces the laser off. Each direction plays its
 * own sound and sets its own sprite. The controlled object is looked up on demand from the
 * connected tile.
 */
using UnityEngine;

public class PressurePad : BaseObjectOnTile
{
	public Sprite pressed;

	public Sprite normal;

	public AudioEvent OnPressedAudioEvent;

	public AudioEvent OnReleasedAudioEvent;

	private Tile connectedTile;

	private Gate gateToControl;

	private Laser laserToControl;

	public bool IsPadPressed { get; set; }

	/// <summary>
	/// Must be called before the first state change, because OnPadStateChanged reads the connected
	/// tile.
	/// </summary>
	public virtual void SetupPressurePad(Tile tileToConnectTo)
	{
		connectedTile = tileToConnectTo;
	}

	public virtual void OnPadStateChanged()
	{
		// A Gate takes priority; the Laser is looked up only when the connected tile has no Gate
		// child.
		if (gateToControl == null)
		{
			gateToControl = connectedTile.GetComponentInChildren<Gate>();
			if (gateToControl == null)
			{
				laserToControl = connectedTile.GetComponentInChildren<Laser>();
			}
		}
		if (IsPadPressed)
		{
			AdvancedSoundManager.Instance.PlayAudioEventOn(OnReleasedAudioEvent, m_gcObjAudioSource);
			// Releasing forces the laser to stop, and pressing clears that forced stop.
			if (gateToControl != null)
			{
				gateToControl.CloseGate();
			}
			else
			{
				laserToControl.ForceLaserToStop();
			}
			IsPadPressed = false;
			spriteRenderer.sprite = normal;
		}
		else
		{
			AdvancedSoundManager.Instance.PlayAudioEventOn(OnPressedAudioEvent, m_gcObjAudioSource);
			if (gateToControl != null)
			{
				gateToControl.OpenGate();
			}
			else
			{
				laserToControl.DisableShouldForceLaserToStop();
			}
			IsPadPressed = true;
			spriteRenderer.sprite = pressed;
		}
	}
}
