/*
 * Wires the about screen's back and next buttons. Back returns to the previous screen on the
 * navigation stack, and next opens a web page in the external browser. The screen's text is drawn
 * on the navigation sorting layer.
 */
using UnityEngine;

public class AboutController : MonoBehaviour
{
	public GameObject backObject;
	public GameObject tvObject;
	public GameObject kinectObject;
	public GameObject padObject;
	public GameObject nextObject;
	public GameObject textObject;
	
	private TextMesh textMesh;
	
	private void Awake()
	{
		textMesh = textObject.GetComponent<TextMesh>();
	}
	
	private void Start()
	{
		// Order 1 puts the text above renderers that sit at the default order 0 in the same layer.
		textMesh.renderer.sortingLayerName = "Navigation";
		textMesh.renderer.sortingOrder = 1;
	}
	
	private void OnEnable()
	{
		backObject.GetComponent<ButtonController>().Click += new OnClickHandler(BackClick);
		nextObject.GetComponent<ButtonController>().Click += new OnClickHandler(NextClick);
	}
	
	private void OnDisable()
	{
		backObject.GetComponent<ButtonController>().Click -= new OnClickHandler(BackClick);
		nextObject.GetComponent<ButtonController>().Click -= new OnClickHandler(NextClick);
	}
	
	private void BackClick(GameObject sender)
	{
		ScreenController.ShowPreviousScreen();
	}
	
	private void NextClick(GameObject sender)
	{
		Application.OpenURL("http://www.zalronix.example/en/school-educational-math-game");
	}
}
