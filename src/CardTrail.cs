/*
 * Fades a red sprite from alpha maximum to minimum over duration seconds of unscaled time, then
 * destroys it. With duration 0.5, alpha is halfway after 0.25 seconds.
 */
using UnityEngine;

public class CardTrail : MonoBehaviour 
{
	public SpriteRenderer cardTrailSpriteRenderer;

	public float maximum = 1f;
	public float minimum = 0;
	public float duration = 0.5f;
	float startTime;

	// Use this for initialization
	void Start () 
	{
		startTime = Time.unscaledTime;	
	}
	
	// Update is called once per frame
	void Update () 
	{
		float t = (Time.unscaledTime - startTime) / duration;
		cardTrailSpriteRenderer.color = new Color(1f, 0, 0, Mathf.SmoothStep(maximum, minimum, t));
		if (t >= 1f)
		{
			Destroy (gameObject);
		}
	}

	public void SetCardTrail(Player playerCard)
	{
		
	}
}
