/*
 * Puts the hint sprite for a tutorial type on the hint button, and hides the tutorial screen when
 * the hint is clicked.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour
{
	public GameObject hintObject;
	// One hint per tutorial type
	public Sprite[] hints;

	private SpriteRenderer hint;

	private void Awake()
	{
		hint = hintObject.GetComponent<SpriteRenderer>();
	}

	private void OnEnable()
	{
		hintObject.GetComponent<ButtonController>().Click += new OnClickHandler(HintClick);
	}

	private void OnDisable()
	{
		hintObject.GetComponent<ButtonController>().Click -= new OnClickHandler(HintClick);
	}

	private void HintClick(GameObject sender)
	{
		ScreenController.HideTutorialScreen();
	}

	public void ShowTutorial(TutorialType type)
	{
		// The type's value is the index into hints, so hints needs one entry per type; the scene
		// builds five, named after the types.
		hint.sprite = hints[(int) type];
	}
}
