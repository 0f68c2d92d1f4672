/*
 * Builds a row of page dots by cloning a template dot, centres the row by shifting this object,
 * and highlights one dot at a time. SetTotalPages rebuilds the row and selects page 0, and
 * SetCurrentPage swaps the on and off sprites between the old page and the new one.
 */
using UnityEngine;

public class PagerController : MonoBehaviour 
{
	const float PageWidth = 0.36f;
	
	public GameObject pageObject;
	public Sprite onSprite;
	public Sprite offSprite;
	
	GameObject[] pagesObjects;
	int totalPages;
	int currentPage;
	
	void  ClearOldPages()
	{
		if (pagesObjects != null)
		{
			// Undo the old pages' indent
			transform.Translate(pagesObjects.Length * PageWidth / 2f - 0.18f, 0, 0);
			// Slot 0 is the template pageObject itself, so only the clones from index 1 onward are
			// destroyed.
			for (int i = 1; i < pagesObjects.Length; i++)
			{
				Destroy(pagesObjects[i]);
			}
			pagesObjects = null;
		}
	}

	public void  SetTotalPages(int count)
	{
		totalPages = count;

		// Clear old pages
		ClearOldPages();
		
		// Create new pages
		pagesObjects = new GameObject[count];
		pagesObjects[0] = pageObject;
		for (int i = 1; i < count; i++)
		{
			Vector3 position = pageObject.transform.position;
			position.x = i * PageWidth;
			pagesObjects[i] = Instantiate(pageObject, position, Quaternion.identity) as GameObject;
			pagesObjects[i].transform.parent = transform;
		}
		// Indent from left 0.18 points
		transform.Translate(-count * PageWidth / 2f + 0.18f, 0, 0);

		currentPage = 0;
		SetCurrentPage(0);
	}

	public void  SetCurrentPage(int page)
	{
		if (page < 0 || page > totalPages - 1)
			return;
		
		pagesObjects[currentPage].GetComponent<SpriteRenderer>().sprite = offSprite;
		pagesObjects[page].GetComponent<SpriteRenderer>().sprite = onSprite;
		
		currentPage = page;
	}
}
