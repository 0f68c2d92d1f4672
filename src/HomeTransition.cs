/*
 * Animates the home screen. Show activates it and starts all three button transitions at once with
 * no delay, clearing inTransition immediately. Hide starts the three hides, waits for the longest
 * hideTime and then deactivates the screen.
 */
using UnityEngine;
using System.Collections;

public class HomeTransition : BaseTransition
{
	public GameObject playObject;
	public GameObject muteObject;
	public GameObject aboutObject;
	
	private BaseTransition playTransition;
	private BaseTransition muteTransition;
	private BaseTransition aboutTransition;
	
	private void Awake()
	{
		playTransition = playObject.GetComponent<BaseTransition>();
		muteTransition = muteObject.GetComponent<BaseTransition>();
		aboutTransition = aboutObject.GetComponent<BaseTransition>();
	}
	
	private void Start()
	{
		showTime = Mathf.Max(muteTransition.showTime, aboutTransition.showTime, playTransition.showTime);
		hideTime = Mathf.Max(muteTransition.hideTime, aboutTransition.hideTime, playTransition.hideTime);
	}
	
	private void ShowScreen()
	{
		gameObject.SetActive(true);

		muteTransition.Show();
		aboutTransition.Show();
		playTransition.Show();
		
		// Cleared right away because nothing here waits for the buttons to finish appearing, so
		// navigation away from home is accepted at once.
		inTransition = false;
	}
	
	private IEnumerator HideScreenCoroutine()
	{
		muteTransition.Hide();
		aboutTransition.Hide();
		playTransition.Hide();
		
		yield return new WaitForSeconds(hideTime);

		gameObject.SetActive(false);
		
		inTransition = false;
	}
	
	public override void Show()
	{
		ScreenController.TrackScreen("home");
		
		inTransition = true;
		ShowScreen();
	}
	
	public override void Hide()
	{
		inTransition = true;
		StartCoroutine("HideScreenCoroutine");
	}
}
