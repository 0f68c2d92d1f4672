/*
 * Animates the about screen in and out by driving the transitions of its five child elements
 * together. Show activates the screen, waits half a second and then starts every child. Hide
 * starts every child hide, waits hideTime and deactivates the screen. inTransition stays true from
 * the call until the coroutine finishes, and ScreenController reads it to refuse navigation in the
 * meantime.
 */
using UnityEngine;
using System.Collections;

public class AboutTransition : BaseTransition
{
	public GameObject backObject;
	public GameObject tvObject;
	public GameObject kinectObject;
	public GameObject padObject;
	public GameObject nextObject;
	
	private BaseTransition backTransition;
	private BaseTransition tvTransition;
	private BaseTransition kinectTransition;
	private BaseTransition padTransition;
	private BaseTransition nextTransition;
	
	private void Awake()
	{
		backTransition = backObject.GetComponent<BaseTransition>();
		tvTransition = tvObject.GetComponent<BaseTransition>();
		kinectTransition = kinectObject.GetComponent<BaseTransition>();
		padTransition = padObject.GetComponent<BaseTransition>();
		nextTransition = nextObject.GetComponent<BaseTransition>();
	}

	private void Start()
	{
		// The screen's times are the longest child time, so ScreenController's wait on hideTime
		// covers the slowest child.
		showTime = Mathf.Max(backTransition.showTime, tvTransition.showTime, kinectTransition.showTime, padTransition.showTime, nextTransition.showTime);
		hideTime = Mathf.Max(backTransition.hideTime, tvTransition.hideTime, kinectTransition.hideTime, padTransition.hideTime, nextTransition.hideTime);
	}
	
	private void ShowScreen()
	{
		gameObject.SetActive(true);
		StartCoroutine("ShowScreenCoroutine");
	}
	
	private IEnumerator ShowScreenCoroutine()
	{
		yield return new WaitForSeconds(0.5f);

		backTransition.Show();
		tvTransition.Show();
		kinectTransition.Show();
		padTransition.Show();
		nextTransition.Show();
		
		inTransition = false;
	}
	
	private IEnumerator HideScreenCoroutine()
	{
		backTransition.Hide();
		tvTransition.Hide();
		kinectTransition.Hide();
		padTransition.Hide();
		nextTransition.Hide();
		
		yield return new WaitForSeconds(hideTime);

		gameObject.SetActive(false);
		
		inTransition = false;
	}
	
	public override void Show()
	{
		// Logged here because Show runs on each navigation to this screen.
		ScreenController.TrackScreen("about");
		
		inTransition = true;
		ShowScreen();
	}
	
	public override void Hide()
	{
		inTransition = true;
		StartCoroutine("HideScreenCoroutine");
	}
}
