using UnityEngine;

// An animal shows its animation with its sprite; no sprite is rest
public abstract class AnimalController : MonoBehaviour
{
	const float AnimationTime = 1.0f;

	private SpriteRenderer body;
	private float animationTime = 0;

	private void Awake()
	{
		body = GetComponent<SpriteRenderer>();
	}

	private void Update()
	{
		if (animationTime > 0)
		{
			animationTime -= Time.deltaTime;
			if (animationTime <= 0)
				body.sprite = null;
		}
	}

	protected void PlayAnimation(Sprite sprite)
	{
		body.sprite = sprite;
		animationTime = AnimationTime;
	}
}
