/*
 * Handles the success screen's three buttons only while the screen is enabled: menu returns to the
 * previous screen, replay shows the same level and next shows the next level. SetAwards turns the
 * award objects on or off from flags.
 */
using UnityEngine;

public class SuccessController : MonoBehaviour
{
	public GameObject menuObject;
	public GameObject replayObject;
	public GameObject nextObject;
	// flawless, on time, domination
	public GameObject[] awardsObjects = new GameObject[3];
	
	private void OnEnable()
	{
		menuObject.GetComponent<ButtonController>().Click += new OnClickHandler(MenuClick);
		replayObject.GetComponent<ButtonController>().Click += new OnClickHandler(ReplayClick);
		nextObject.GetComponent<ButtonController>().Click += new OnClickHandler(NextClick);
	}
	
	private void OnDisable()
	{
		menuObject.GetComponent<ButtonController>().Click -= new OnClickHandler(MenuClick);
		replayObject.GetComponent<ButtonController>().Click -= new OnClickHandler(ReplayClick);
		nextObject.GetComponent<ButtonController>().Click -= new OnClickHandler(NextClick);
	}
	
	private void SetAwards(bool[] awards)
	{
		// Each award follows the flag at its index, so the flags array needs at least as many
		// entries as there are award objects; {true, false, true} shows flawless and domination.
		for (int i = 0; i < awardsObjects.Length; i++)
			awardsObjects[i].SetActive(awards[i]);
	}
	
	private void MenuClick(GameObject sender)
	{
		ScreenController.ShowPreviousScreen();
	}
	
	private void ReplayClick(GameObject sender)
	{
		ScreenController.ShowSameLevel();
	}
	
	private void NextClick(GameObject sender)
	{
		ScreenController.ShowNextLevel();
	}
}
