/*
 * Shows and hides the levels screen by running the scale transitions of its back button, pad grid
 * and pager together. In Start it sets its own show and hide times to the longest of the three
 * parts' times. inTransition stays true from Show or Hide until that time has passed.
 */
using UnityEngine;
using System.Collections;

public class LevelsTransition : BaseTransition
{
	public GameObject backObject;
	public GameObject padsObject;
	public GameObject pagerObject;
	
	private BaseTransition backTransition;
	private BaseTransition padsTransition;
	private BaseTransition pagerTransition;
	
	private void Awake()
	{
		backTransition = backObject.GetComponent<BaseTransition>();
		padsTransition = padsObject.GetComponent<BaseTransition>();
		pagerTransition = pagerObject.GetComponent<BaseTransition>();
	}
	
	private void Start()
	{
		showTime = Mathf.Max(backTransition.showTime, padsTransition.showTime, pagerTransition.showTime);
		hideTime = Mathf.Max(backTransition.hideTime, padsTransition.hideTime, pagerTransition.hideTime);
	}
	
	private void ShowScreen()
	{
		gameObject.SetActive(true);
		// The object is activated first because a coroutine can't be started on an inactive
		// object.
		StartCoroutine("ShowScreenCoroutine");
	}
	
	// in transition until the parts have grown in: a second click on home's Play is refused
	private IEnumerator ShowScreenCoroutine()
	{
		backTransition.Show();
		padsTransition.Show();
		pagerTransition.Show();
		
		yield return new WaitForSeconds(showTime);
		
		inTransition = false;
	}
	
	private IEnumerator HideScreenCoroutine()
	{
		backTransition.Hide();
		padsTransition.Hide();
		pagerTransition.Hide();
		
		yield return new WaitForSeconds(hideTime);

		// Deactivation waits for the parts to shrink, because deactivating the parent earlier
		// would stop its children's updates mid-animation.
		gameObject.SetActive(false);
		
		inTransition = false;
	}
	
	public override void Show()
	{
		ScreenController.TrackScreen("levels");
		
		inTransition = true;
		ShowScreen();
	}
	
	public override void Hide()
	{
		inTransition = true;
		StartCoroutine("HideScreenCoroutine");
	}
}
