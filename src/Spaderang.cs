/*
 * A thrown projectile. TriggerSpaderang places it at the player, aims it and starts it spinning,
 * and Update then moves it toward a target tile. Reaching the tile, or hitting certain enemies or
 * a switch, runs OnTriggerBurst. That method stops it, spawns a burst effect and asks the player
 * to take it back. ExtinguishFire clears the on-fire flag and resets the sprite tint.
 */
using System;
using System.Collections;
using UnityEngine;

public class Spaderang : MonoBehaviour
{
	public Animator spaderangAnimator;

	public float movementSpeed = 5f;

	public bool shouldStartMoving;

	public bool shouldReturnToPlayer;

	public SpriteRenderer spaderangSpriteRenderer;

	public Collider2D spaderangCollider;

	public ParticleSystem burst;

	public UnityEngine.Object burstEffect;

	private Tile tileToReach;

	private Vector2 currentVelocity;

	private Player playerRef;

	private bool didStartBurst;

	public bool IsSpaderangOnFire { get; set; }

	/// <summary>
	/// rotationAngle is applied as a z rotation in degrees. Only the sign of animationSpeed is
	/// used: a negative value picks the counter-clockwise spin, while zero or positive picks
	/// clockwise.
	/// </summary>
	public void TriggerSpaderang(int rotationAngle, Player player, int animationSpeed, Tile tileToMoveTo)
	{
		playerRef = player;
		playerRef.suitSelector.EnableHighlightForSuit(SUIT.SPADES);
		tileToReach = tileToMoveTo;
		base.transform.position = player.transform.position;
		Vector3 position = base.transform.position;
		// z is pinned to 1 here and after each move, so depth stays fixed while x and y follow the
		// target.
		position.z = 1f;
		base.transform.position = position;
		shouldStartMoving = true;
		base.transform.rotation = Quaternion.Euler(0f, 0f, rotationAngle);
		if (animationSpeed < 0)
		{
			spaderangAnimator.Play("Spaderang_Spin_CCW");
		}
		else
		{
			spaderangAnimator.Play("Spaderang_Spin_CW");
		}
	}

	private void Update()
	{
		// Movement stops while the pause UI is shown.
		if (shouldStartMoving && !Singleton<UIManager>.Instance.pauseUI.activeSelf)
		{
			Vector3 position = tileToReach.transform.position;
			position.z = 1f;
			// movementSpeed units a second, whatever the frame rate.
			Vector3 nextPosition = Vector2.MoveTowards(base.transform.position, position, movementSpeed * Time.deltaTime);
			nextPosition.z = 1f;
			base.transform.position = nextPosition;
			// Vector2.Distance compares only x and y. For example, at speed 5 and a 0.02 s frame,
			// it moves 0.1 units per frame until it lands within 0.01 of the tile.
			if (Vector2.Distance(base.transform.position, tileToReach.transform.position) <= 0.01f && !didStartBurst)
			{
				StartCoroutine(OnTriggerBurst());
			}
		}
	}

	/// <summary>
	/// Stops movement and returns the animator to Idle; every burst calls this first.
	/// </summary>
	public void ResetSpaderang()
	{
		shouldReturnToPlayer = false;
		shouldStartMoving = false;
		spaderangAnimator.Play("Idle");
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		// Each enemy type listed below ends the throw; Crossbow also gets its own burst, and
		// SpadeBoss takes 25 damage. Any other enemy type lets the spaderang pass through.
		if (collision.gameObject.CompareTag("Enemy"))
		{
			Enemy enemy = collision.gameObject.GetComponent<Enemy>();
			if (enemy != null)
			{
				if (enemy.enemyDetails.enemyType == EnemyType.Crossbow)
				{
					enemy.TriggerBurst();
					if (!didStartBurst)
					{
						StartCoroutine(OnTriggerBurst());
					}
				}
				else if (enemy.enemyDetails.enemyType == EnemyType.SpadeBoss)
				{
					((SpadeBoss)enemy).TakeDamage(25f);
					if (!didStartBurst)
					{
						StartCoroutine(OnTriggerBurst());
					}
				}
				else if (enemy.enemyDetails.enemyType == EnemyType.FireEmber || enemy.enemyDetails.enemyType == EnemyType.FirePit)
				{
					if (!didStartBurst)
					{
						StartCoroutine(OnTriggerBurst());
					}
				}
				else if ((enemy.enemyDetails.enemyType == EnemyType.Buzzsaw || enemy.enemyDetails.enemyType == EnemyType.Laser) && !didStartBurst)
				{
					StartCoroutine(OnTriggerBurst());
				}
			}
		}
		else if (collision.gameObject.CompareTag("Switch"))
		{
			if (!didStartBurst)
			{
				StartCoroutine(OnTriggerBurst());
			}
			// The burst work has already run by this point, because the coroutine body runs
			// synchronously up to its first yield.
			collision.gameObject.GetComponent<Switch>().OnSpaderangHitSwitch();
		}
	}

	/// <summary>
	/// Everything before the yield runs inside StartCoroutine, so didStartBurst is true only during
	/// that block and is false again before the 0.5 s wait begins.
	/// </summary>
	public IEnumerator OnTriggerBurst()
	{
		ResetSpaderang();
		didStartBurst = true;
		TriggerBurst();
		// ResetBurst re-enables the collider and sprite that TriggerBurst just disabled, and hides
		// the burst particle object.
		ResetBurst();
		Singleton<GameBoard>.Instance.player.ReturnTheSpaderang();
		didStartBurst = false;
		yield return new WaitForSeconds(0.5f);
	}

	public virtual void TriggerBurst()
	{
		shouldStartMoving = false;
		// The spawned effect destroys itself after 2 seconds.
		UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(burstEffect, base.transform.position, base.transform.rotation) as GameObject, 2f);
		if (spaderangCollider)
		{
			spaderangCollider.enabled = false;
		}
		if (spaderangSpriteRenderer)
		{
			spaderangSpriteRenderer.enabled = false;
		}
	}

	public virtual void ResetBurst()
	{
		if (burst)
		{
			burst.gameObject.SetActive(false);
		}
		if (spaderangCollider)
		{
			spaderangCollider.enabled = true;
		}
		if (spaderangSpriteRenderer)
		{
			spaderangSpriteRenderer.enabled = true;
		}
	}

	public void ExtinguishFire()
	{
		IsSpaderangOnFire = false;
		// Requires a SpriteRenderer on this object; setting the colour to white removes any tint.
		GetComponent<SpriteRenderer>().color = Color.white;
	}
}
