using UnityEngine;

public class SkyController : MonoBehaviour
{
	public Sprite lightSprite;
	public Sprite darkSprite;

	private SpriteRenderer sky;

	private void Awake()
	{
		sky = GetComponent<SpriteRenderer>();
	}

	// Reverse questions are asked under the dark sky
	public void GoDark()
	{
		sky.sprite = darkSprite;
	}

	public void GoLight()
	{
		sky.sprite = lightSprite;
	}

	// The game screen hides: the other screens have the light sky
	public void Restore()
	{
		GoLight();
	}
}
