/*
 * An owl that shows a happy or angry sprite for one animation, then rests.
 */
using UnityEngine;

public class OwlController : AnimalController
{
	public Sprite happySprite;
	public Sprite angrySprite;

	public void PlayHappyAnimation()
	{
		PlayAnimation(happySprite);
	}

	public void PlayAngryAnimation()
	{
		PlayAnimation(angrySprite);
	}
}
