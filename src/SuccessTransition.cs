/*
 * Runs the success screen's appearance in stages: after 0.8 s the awards grow in with the appear
 * sound, and once they have grown, the menu, replay and next buttons grow in together. Hiding
 * shrinks all four parts at once and deactivates the screen after the longest hide time.
 */
using UnityEngine;
using System.Collections;

public class SuccessTransition : BaseTransition
{
	public GameObject awardsObject;
	public GameObject menuObject;
	public GameObject replayObject;
	public GameObject nextObject;
	public AudioClip appearSound;
	
	private BaseTransition awardsTransition;
	private BaseTransition menuTransition;
	private BaseTransition replayTransition;
	private BaseTransition nextTransition;
	
	private void Awake()
	{
		awardsTransition = awardsObject.GetComponent<BaseTransition>();
		menuTransition = menuObject.GetComponent<BaseTransition>();
		replayTransition = replayObject.GetComponent<BaseTransition>();
		nextTransition = nextObject.GetComponent<BaseTransition>();
	}

	private void Start()
	{
		// showTime is the longest single part's time, not the length of the staged show, which
		// takes 0.8 s plus the awards' show time before the buttons start.
		showTime = Mathf.Max(awardsTransition.showTime, menuTransition.showTime, replayTransition.showTime, nextTransition.showTime);
		hideTime = Mathf.Max(awardsTransition.hideTime, menuTransition.hideTime, replayTransition.hideTime, nextTransition.hideTime);
	}
	
	private void ShowScreen()
	{
		gameObject.SetActive(true);
		StartCoroutine("ShowScreenCoroutine");
	}
	
	private IEnumerator ShowScreenCoroutine()
	{
		yield return new WaitForSeconds(0.8f);

		awardsTransition.Show();
		// The clip plays through the object's AudioSource, which the scene adds to the success
		// screen.
		audio.PlayOneShot(appearSound);
		
		yield return new WaitForSeconds(awardsTransition.showTime);
		
		menuTransition.Show();
		replayTransition.Show();
		nextTransition.Show();
		
		// inTransition is cleared as soon as the buttons start growing; with the awards' 1.7 s
		// from the scene, that is 2.5 s after Show.
		inTransition = false;
	}
	
	private IEnumerator HideScreenCoroutine()
	{
		awardsTransition.Hide();
		menuTransition.Hide();
		replayTransition.Hide();
		nextTransition.Hide();
		
		yield return new WaitForSeconds(hideTime);
		
		gameObject.SetActive(false);
		
		inTransition = false;
	}
	
	public override void Show()
	{
		ScreenController.TrackScreen("success");
		
		inTransition = true;
		ShowScreen();
	}
	
	public override void Hide()
	{
		inTransition = true;
		StartCoroutine("HideScreenCoroutine");
	}
}
