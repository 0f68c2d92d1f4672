/*
 * Shows and hides a tutorial screen through the hint object's BaseTransition. Start copies the
 * hint's show and hide times. Show activates the screen and shows the hint at once. Hide hides the
 * hint, keeps inTransition set for hideTime, then deactivates the screen.
 */
using UnityEngine;
using System.Collections;

public class TutorialTransition : BaseTransition
{
	public GameObject hintObject;
	
	private BaseTransition hintTransition;
	
	private void Awake()
	{
		hintTransition = hintObject.GetComponent<BaseTransition>();
	}
	
	private void Start()
	{
		showTime = hintTransition.showTime;
		hideTime = hintTransition.hideTime;
	}
	
	private void ShowScreen()
	{
		gameObject.SetActive(true);

		hintTransition.Show();
		
		inTransition = false;
	}
	
	private IEnumerator HideScreenCoroutine()
	{
		hintTransition.Hide();
		
		yield return new WaitForSeconds(hideTime);

		gameObject.SetActive(false);
		
		inTransition = false;
	}
	
	public override void Show()
	{
		ScreenController.TrackScreen("tutorial");
		
		inTransition = true;
		ShowScreen();
	}
	
	public override void Hide()
	{
		inTransition = true;
		StartCoroutine("HideScreenCoroutine");
	}
}
