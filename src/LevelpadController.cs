/*
 * Shows one level's pad as a text label, a lock, and three star markers, all driven by a Mission.
 * SetMission picks one of three views: locked shows only the lock, unlocked but uncompleted shows
 * only the text, and completed also shows each star with an on or off sprite.
 */
using UnityEngine;

public class LevelpadController : MonoBehaviour
{
	public Sprite onSprite;
	public Sprite offSprite;
	public GameObject textObject;
	public GameObject lockObject;
	public GameObject[] starsObjects = new GameObject[3];

	[HideInInspector]
	public int levelIndex;
	[HideInInspector]
	public Mission mission;

	TextMesh textMesh;
	
	void Awake()
	{
		textMesh = textObject.GetComponent<TextMesh>();
	}
	
	void Start()
	{
		UpdateSortingOrder();
	}
	
	void UpdateSortingOrder()
	{
		int order = 0;
		renderer.sortingOrder = order;

		// The label takes the pad's sorting layer and sits one order above it, so its text draws
		// over the pad sprite.
		textMesh.renderer.sortingLayerName = renderer.sortingLayerName;
		textMesh.renderer.sortingOrder = order + 1;
	}
	
	public void SetText(string text)
	{
		textMesh.text = text;
	}

	public void SetMission(Mission mission)
	{
		this.mission = mission;

		if (mission.unlocked)
		{
			lockObject.SetActive(false);
			textObject.SetActive(true);
			if (mission.completed)
			{
				foreach (var star in starsObjects)
				{
					star.SetActive(true);
				}
				// Star slots are fixed by position: 0 shows ontime, 1 flawless and 2 domination,
				// so starsObjects needs at least three entries.
				starsObjects[0].GetComponent<SpriteRenderer>().sprite = mission.ontime ? onSprite : offSprite;
				starsObjects[1].GetComponent<SpriteRenderer>().sprite = mission.flawless ? onSprite : offSprite;
				starsObjects[2].GetComponent<SpriteRenderer>().sprite = mission.domination ? onSprite : offSprite;
			}
			else
			{
				foreach (var star in starsObjects)
				{
					star.SetActive(false);
				}
			}
		}
		else 
		{
			lockObject.SetActive(true);
			textObject.SetActive(false);
			foreach (var star in starsObjects)
			{
				star.SetActive(false);
			}
		}
	}
}
