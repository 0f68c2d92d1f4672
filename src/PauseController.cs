/*
 * Wires the pause screen's resume and restart buttons only while the screen is enabled. Resume
 * hides the pause screen; restart hides it and then restarts the level.
 */
using UnityEngine;

public class PauseController : MonoBehaviour
{
	public GameObject resumeObject;
	public GameObject restartObject;
	
	private void OnEnable()
	{
		resumeObject.GetComponent<ButtonController>().Click += new OnClickHandler(ResumeClick);
		restartObject.GetComponent<ButtonController>().Click += new OnClickHandler(RestartClick);
	}
	
	private void OnDisable()
	{
		// Removing the handlers here mirrors OnEnable, so showing the screen again doesn't stack a
		// second handler on each button.
		resumeObject.GetComponent<ButtonController>().Click -= new OnClickHandler(ResumeClick);
		restartObject.GetComponent<ButtonController>().Click -= new OnClickHandler(RestartClick);
	}
	
	private void ResumeClick(GameObject sender)
	{
		ScreenController.HidePauseScreen();
	}
	
	private void RestartClick(GameObject sender)
	{
		// the game screen goes active again before its level restarts
		ScreenController.HidePauseScreen();
		ScreenController.RestartLevel();
	}
}
