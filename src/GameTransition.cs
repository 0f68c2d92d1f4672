/*
 * Staggers the game screen's elements in and out on fixed delays and reports each phase to the
 * other components on this object through SendMessage. Show brings in the trees, then the
 * question, the progress bar and the pause button, and it sends OnShowScreen once all of them have
 * started. The hide runs in reverse order, sending OnHideScreenPart1 before the elements leave and
 * OnHideScreenPart2 after. Both paths keep inTransition true until their coroutine ends.
 */
using UnityEngine;
using System.Collections;

public class GameTransition : BaseTransition
{
	public GameObject leftTreeObject;
	public GameObject rightTreeObject;
	public GameObject pauseObject;
	public GameObject questionObject;
	public GameObject progressObject;
	
	private BaseTransition leftTreeTransition;
	private BaseTransition rightTreeTransition;
	private BaseTransition pauseTransition;
	private BaseTransition questionTransition;
	private BaseTransition progressTransition;
	
	private void Awake()
	{
		leftTreeTransition = leftTreeObject.GetComponent<BaseTransition>();
		rightTreeTransition = rightTreeObject.GetComponent<BaseTransition>();
		pauseTransition = pauseObject.GetComponent<BaseTransition>();
		questionTransition = questionObject.GetComponent<BaseTransition>();
		progressTransition = progressObject.GetComponent<BaseTransition>();
	}

	private void Start()
	{
		showTime = Mathf.Max(leftTreeTransition.showTime, rightTreeTransition.showTime, pauseTransition.showTime, questionTransition.showTime, progressTransition.showTime);
		hideTime = Mathf.Max(leftTreeTransition.hideTime, rightTreeTransition.hideTime, pauseTransition.hideTime, questionTransition.hideTime, progressTransition.hideTime);
	}
	
	private void ShowScreen()
	{
		gameObject.SetActive(true);
		StartCoroutine("ShowScreenCoroutine");
	}
	
	private IEnumerator ShowScreenCoroutine()
	{
		// Counted from the call, the trees start at 1 s, the question at 2 s, the progress bar at
		// 2.4 s and the pause button at 3.4 s.
		yield return new WaitForSeconds(1f);
		
		leftTreeTransition.Show();
		rightTreeTransition.Show();
		
		yield return new WaitForSeconds(1f);
		
		questionTransition.Show();
		
		yield return new WaitForSeconds(0.4f);
		
		progressTransition.Show();
		
		yield return new WaitForSeconds(1f);
		
		pauseTransition.Show();
		
		SendMessage("OnShowScreen", SendMessageOptions.DontRequireReceiver);
		
		inTransition = false;
	}
	
	private IEnumerator HideScreenCoroutine(bool waitForProgressbar)
	{
		// Delays the whole hide by 0.8 s; ScreenController takes this path when it switches to a
		// success or failure screen.
		if (waitForProgressbar)
			yield return new WaitForSeconds(0.8f);
		
		SendMessage("OnHideScreenPart1", SendMessageOptions.DontRequireReceiver);
		
		progressTransition.Hide();
		pauseTransition.Hide();
		
		yield return new WaitForSeconds(0.4f);

		questionTransition.Hide();
		
		yield return new WaitForSeconds(0.5f);

		leftTreeTransition.Hide();
		rightTreeTransition.Hide();
		
		yield return new WaitForSeconds(0.7f);
		
		SendMessage("OnHideScreenPart2", SendMessageOptions.DontRequireReceiver);
	
		gameObject.SetActive(false);
		inTransition = false;
	}
	
	public override void Show()
	{
		ScreenController.TrackScreen("game");
		
		inTransition = true;
		ShowScreen();
	}
	
	public override void Hide()
	{
		inTransition = true;
		StartCoroutine("HideScreenCoroutine", false);
	}
	
	/// <summary>
	/// Starts the hide with the extra 0.8 s wait; the plain Hide passes false and skips it.
	/// </summary>
	public void WaitForProgressbarAndHide()
	{
		inTransition = true;
		StartCoroutine("HideScreenCoroutine", true);
	}
}
