/*
 * Scrolls a line renderer's texture horizontally by speedX units per second.
 */
using UnityEngine;

public class UVAnimation : MonoBehaviour
{
	private void Start()
	{
		this.curX = this.renderer.material.mainTextureOffset.x;
		this.offset = new Vector2(this.curX, this.renderer.material.mainTextureOffset.y);
	}

	private void FixedUpdate()
	{
		// The offset decreases, so the texture moves toward negative x. Inside FixedUpdate,
		// deltaTime is the fixed step.
		this.offset.x = this.offset.x - Time.deltaTime * this.speedX;
		this.renderer.material.SetTextureOffset("_MainTex", this.offset);
	}

	private float curX;

	public float speedX = 0.1f;

	public LineRenderer renderer;

	private Vector2 offset;
}
