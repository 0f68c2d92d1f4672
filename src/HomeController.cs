/*
 * Routes the home screen's buttons. Play moves on to the level list, about opens the about screen,
 * and mute hands the click to the MuteController on the mute button itself. Handlers are attached
 * in OnEnable and removed in OnDisable, so they respond only while the home screen is active.
 */
using UnityEngine;

public class HomeController : MonoBehaviour
{
	public GameObject playObject;
	public GameObject muteObject;
	public GameObject aboutObject;
	
	private void OnEnable()
	{
		playObject.GetComponent<ButtonController>().Click += new OnClickHandler(PlayClick);
		muteObject.GetComponent<ButtonController>().Click += new OnClickHandler(MuteClick);
		aboutObject.GetComponent<ButtonController>().Click += new OnClickHandler(AboutClick);
	}
	
	private void OnDisable()
	{
		playObject.GetComponent<ButtonController>().Click -= new OnClickHandler(PlayClick);
		muteObject.GetComponent<ButtonController>().Click -= new OnClickHandler(MuteClick);
		aboutObject.GetComponent<ButtonController>().Click -= new OnClickHandler(AboutClick);
	}
	
	private void PlayClick(GameObject sender)
	{
		ScreenController.ShowLevelsScreen();
	}
	
	private void MuteClick(GameObject sender)
	{
		muteObject.GetComponent<MuteController>().OnClick();
	}
	
	private void AboutClick(GameObject sender)
	{
		ScreenController.ShowAboutScreen();
	}
}
