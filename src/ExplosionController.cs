/*
 * Shows the burst sprite for a balloon's color and destroys the explosion object half a second
 * after SetColor is called.
 */
using UnityEngine;

public class ExplosionController : MonoBehaviour
{
	const float LifeTime = 0.5f;

	// One burst per balloon color
	public Sprite[] explosions;

	private SpriteRenderer burst;

	private void Awake()
	{
		burst = GetComponent<SpriteRenderer>();
	}

	public void SetColor(BalloonColor color)
	{
		burst.sprite = explosions[(int) color];
		Destroy(gameObject, LifeTime);
	}
}
