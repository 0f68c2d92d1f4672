using UnityEngine;

public class QuestionController : MonoBehaviour
{
	public GameObject textObject;
	TextMesh textMesh;
	
	void Awake()
	{
		textMesh = textObject.GetComponent<TextMesh>();
	}
	
	void Start()
	{
		// Clears the text so nothing is shown before the first question is set.
		SetText(string.Empty);
		
		// Make sure text appears in from of the existing sprite
		textMesh.renderer.sortingLayerName = renderer.sortingLayerName;
		textMesh.renderer.sortingOrder = renderer.sortingOrder + 1;
	}

	public void SetText(string text)
	{
		textMesh.text = text;
	}
}
