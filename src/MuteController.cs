/*
 * Keeps the global audio pause in step with a saved preference and shows a matching icon. OnEnable
 * applies the stored value, and OnClick toggles the pause and stores it as 1 or 0.
 */
using UnityEngine;

public class MuteController : MonoBehaviour
{
	const string DisabledSound = "DisabledSound";

	public Sprite enabledSprite;
	public Sprite disabledSprite;

	SpriteRenderer icon;
	
	void Awake()
	{
		icon = GetComponent<ButtonController>().iconObject.GetComponent<SpriteRenderer>();
	}
	
	void OnEnable()
	{
		if (PlayerPrefs.GetInt(DisabledSound) != 0) {
			AudioListener.pause = true;
			icon.sprite = disabledSprite;
		}
		else {
			AudioListener.pause = false;
			icon.sprite = enabledSprite;
		}
	}

	public void OnClick()
	{
		AudioListener.pause = !AudioListener.pause;
		PlayerPrefs.SetInt(DisabledSound, AudioListener.pause ? 1 : 0);

		icon.sprite = AudioListener.pause ? disabledSprite : enabledSprite;
	}
}
