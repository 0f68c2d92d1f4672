/*
 * A rabbit that shows a normal, happy or angry sprite for one animation, then rests with no
 * sprite.
 */
using UnityEngine;

public class RabbitController : AnimalController
{
	public Sprite normalSprite;
	public Sprite happySprite;
	public Sprite angrySprite;

	public void PlayNormalAnimation()
	{
		PlayAnimation(normalSprite);
	}

	public void PlayHappyAnimation()
	{
		PlayAnimation(happySprite);
	}

	public void PlayAngryAnimation()
	{
		PlayAnimation(angrySprite);
	}
}
