/*
 * Lays out one clickable pad per level, eight to a page in two rows of four, and pages through
 * them on horizontal drags. Each time the screen is enabled it creates any missing pads,
 * subscribes the back button and every pad, and refreshes each pad's mission; OnDisable removes
 * the same handlers. A click on an unlocked pad opens that level's game, and back returns to the
 * previous screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelsController : MonoBehaviour
{
	const int PadsPerPage = 8;
	const int PadsPerRow = 4;
	const float PadWidth = 3.2f;
	const float PadHeight = 2.8f;
	// A swipe goes at least so many pixels
	const float SwipeDistance = 50f;

	public GameObject backObject;
	public GameObject padsObject;
	public GameObject pagerObject;
	public GameObject levelpadPrefab;

	private PagerController pager;
	private List<LevelpadController> pads = new List<LevelpadController>();
	private int currentPage = 0;
	private Vector3 swipeStart;

	private void Awake()
	{
		pager = pagerObject.GetComponent<PagerController>();
	}

	private void OnEnable()
	{
		// Levels are loaded after the screens awake
		if (pads.Count < LevelManager.levels.Count)
			CreatePads();

		// Handlers are added on every enable and removed on every disable, so a button holds one
		// subscription while the screen is shown.
		backObject.GetComponent<ButtonController>().Click += new OnClickHandler(BackClick);
		foreach (var pad in pads)
		{
			pad.GetComponent<ButtonController>().Click += new OnClickHandler(PadClick);
			// The mission is looked up by the id of the level at the pad's index.
			pad.SetMission(MissionManager.missions[LevelManager.levels[pad.levelIndex].levelId]);
		}
	}

	private void OnDisable()
	{
		backObject.GetComponent<ButtonController>().Click -= new OnClickHandler(BackClick);
		foreach (var pad in pads)
			pad.GetComponent<ButtonController>().Click -= new OnClickHandler(PadClick);
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
			swipeStart = Input.mousePosition;

		if (Input.GetMouseButtonUp(0))
		{
			// A drag to the left pages forward: a press at x 400 and a release at x 330 give -70,
			// past -50, so the next page shows.
			float distance = Input.mousePosition.x - swipeStart.x;
			if (distance < -SwipeDistance)
				ShowPage(currentPage + 1);
			else if (distance > SwipeDistance)
				ShowPage(currentPage - 1);
		}
	}

	private void CreatePads()
	{
		for (int i = 0; i < LevelManager.levels.Count; i++)
		{
			int column = i % PadsPerRow;
			// Worked example: i = 5 gives column 1, row 1; i = 9 gives 9 % 8 = 1, so column 1, row
			// 0 of the second page.
			int row = i % PadsPerPage / PadsPerRow;
			// Columns sit at (column - 1.5) * 3.2, so x runs from -4.8 to 4.8; row 0 sits 1.4
			// above the pads object and row 1 sits 1.4 below it.
			Vector3 position = padsObject.transform.position + new Vector3((column - (PadsPerRow - 1) / 2f) * PadWidth, (0.5f - row) * PadHeight, 0);

			var padObject = Instantiate(levelpadPrefab, position, Quaternion.identity) as GameObject;
			padObject.name = "pad" + (i + 1);
			padObject.transform.parent = padsObject.transform;

			var pad = padObject.GetComponent<LevelpadController>();
			pad.levelIndex = i;
			pad.SetText((i + 1).ToString());
			pads.Add(pad);
		}

		// Rounds up, so 9 pads give (9 + 7) / 8 = 2 pages.
		pager.SetTotalPages((pads.Count + PadsPerPage - 1) / PadsPerPage);
		ShowPage(0);
	}

	private void ShowPage(int page)
	{
		// A page outside the range is ignored, so swipes past either end do nothing; with 9 pads,
		// page 2 starts at 16, which is not below 9.
		if (page < 0 || page * PadsPerPage >= pads.Count)
			return;

		currentPage = page;
		for (int i = 0; i < pads.Count; i++)
			pads[i].gameObject.SetActive(i / PadsPerPage == page);
		pager.SetCurrentPage(page);
	}

	private void BackClick(GameObject sender)
	{
		ScreenController.ShowPreviousScreen();
	}

	private void PadClick(GameObject sender)
	{
		var pad = sender.GetComponent<LevelpadController>();
		// Clicks on locked pads are ignored.
		if (pad.mission.unlocked)
			ScreenController.ShowGameScreen(pad.levelIndex);
	}
}
