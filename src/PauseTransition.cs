/*
 * Shows and hides the pause screen's two buttons. Showing doesn't wait: inTransition is cleared as
 * soon as both buttons start growing. Hiding waits for the longer of the two hide times before
 * deactivating the screen.
 */
using UnityEngine;
using System.Collections;

public class PauseTransition : BaseTransition
{
	public GameObject resumeObject;
	public GameObject restartObject;
	
	private BaseTransition resumeTransition;
	private BaseTransition restartTransition;
	
	private void Awake()
	{
		resumeTransition = resumeObject.GetComponent<BaseTransition>();
		restartTransition = restartObject.GetComponent<BaseTransition>();
	}
	
	private void Start()
	{
		// Only hideTime is waited on here; showTime is set but ShowScreen doesn't wait for it.
		showTime = Mathf.Max(resumeTransition.showTime, restartTransition.showTime);
		hideTime = Mathf.Max(resumeTransition.hideTime, restartTransition.hideTime);
	}
	
	private void ShowScreen()
	{
		gameObject.SetActive(true);

		resumeTransition.Show();
		restartTransition.Show();
		
		inTransition = false;
	}
	
	private IEnumerator HideScreenCoroutine()
	{
		resumeTransition.Hide();
		restartTransition.Hide();
		
		yield return new WaitForSeconds(hideTime);

		gameObject.SetActive(false);
		
		inTransition = false;
	}
	
	public override void Show()
	{
		ScreenController.TrackScreen("pause");
		
		inTransition = true;
		ShowScreen();
	}
	
	public override void Hide()
	{
		inTransition = true;
		StartCoroutine("HideScreenCoroutine");
	}
}
