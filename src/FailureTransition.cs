/*
 * Animates the failure screen in steps. After a 0.8 s pause the face appears with a one-shot
 * sound, and once the face's own showTime has passed, the menu and replay buttons appear. Hide
 * starts all three hides at once, waits for the longest one and deactivates the screen.
 * inTransition is cleared only when each coroutine ends.
 */
using UnityEngine;
using System.Collections;

public class FailureTransition : BaseTransition
{
	public GameObject faceObject;
	public GameObject menuObject;
	public GameObject replayObject;
	public AudioClip appearSound;
	
	private BaseTransition faceTransition;
	private BaseTransition menuTransition;
	private BaseTransition replayTransition;
	
	private void Awake()
	{
		faceTransition = faceObject.GetComponent<BaseTransition>();
		menuTransition = menuObject.GetComponent<BaseTransition>();
		replayTransition = replayObject.GetComponent<BaseTransition>();
	}

	private void Start()
	{
		showTime = Mathf.Max(faceTransition.showTime, menuTransition.showTime, replayTransition.showTime);
		hideTime = Mathf.Max(faceTransition.hideTime, menuTransition.hideTime, replayTransition.hideTime);
	}
	
	private void ShowScreen()
	{
		gameObject.SetActive(true);
		StartCoroutine("ShowScreenCoroutine");
	}
	
	private IEnumerator ShowScreenCoroutine()
	{
		yield return new WaitForSeconds(0.8f);

		faceTransition.Show();
		// Needs an AudioSource on this object; PlayOneShot lets the clip overlap other sounds from
		// the same source.
		audio.PlayOneShot(appearSound);
		
		yield return new WaitForSeconds(faceTransition.showTime);
		
		menuTransition.Show();
		replayTransition.Show();
		
		inTransition = false;
	}
	
	private IEnumerator HideScreenCoroutine()
	{
		faceTransition.Hide();
		menuTransition.Hide();
		replayTransition.Hide();
		
		yield return new WaitForSeconds(hideTime);
		
		gameObject.SetActive(false);
		
		inTransition = false;
	}
	
	public override void Show()
	{
		ScreenController.TrackScreen("failure");
		
		inTransition = true;
		ShowScreen();
	}
	
	public override void Hide()
	{
		inTransition = true;
		StartCoroutine("HideScreenCoroutine");
	}
}
