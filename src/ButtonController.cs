/*
 * Dims the sprite pad while the mouse is held on it, restores it on release or re-enable, and
 * raises Click with its own game object when a press is released over it.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour
{
	public GameObject iconObject;
	SpriteRenderer pad;
	float initialAlpha = 1.0f;
	float pressAlpha = 0.6f;

	public event OnClickHandler Click;

	void Awake()
	{
		pad = GetComponent<SpriteRenderer>();
	}

	void OnEnable()
	{
		SetAlpha(initialAlpha);
	}
	
	void OnMouseUpAsButton()
	{
		if (Click != null)
			Click(gameObject);
	}
	
	void OnMouseDown()
	{
		SetAlpha(pressAlpha);
	}

	void OnMouseUp()
	{
		SetAlpha(initialAlpha);
	}
	
	void SetAlpha(float alpha)
	{
		Color color = pad.color;
		color.a = alpha;
		pad.color = color;
	}
}
