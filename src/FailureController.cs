/*
 * Handles the failure screen's buttons. Menu goes back to the screen below on the navigation
 * stack, and replay reloads the current level, which ScreenController does by putting the game
 * screen in this screen's place.
 */
using UnityEngine;

public class FailureController : MonoBehaviour
{
	public GameObject menuObject;
	public GameObject replayObject;
	
	private void OnEnable()
	{
		menuObject.GetComponent<ButtonController>().Click += new OnClickHandler(MenuClick);
		replayObject.GetComponent<ButtonController>().Click += new OnClickHandler(ReplayClick);
	}
	
	private void OnDisable()
	{
		menuObject.GetComponent<ButtonController>().Click -= new OnClickHandler(MenuClick);
		replayObject.GetComponent<ButtonController>().Click -= new OnClickHandler(ReplayClick);
	}
	
	private void MenuClick(GameObject sender)
	{
		ScreenController.ShowPreviousScreen();
	}
	
	private void ReplayClick(GameObject sender)
	{
		ScreenController.ShowSameLevel();
	}
}
