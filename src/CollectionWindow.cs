/*
 * Builds a scrolling collection grid of 12 rows with 4 items each, cloned from inspector
 * templates, and refreshes each item from save data. Init lays out the rows once at Start.
 * OpenCollectionWindow opens the window and has the manager recheck items, and Update
 * re-initializes every item each frame while the window stays open.
 */
using UnityEngine;
using System.Collections.Generic;


public class CollectionWindow : MonoBehaviour
{

	/// <summary>
	/// Row-major: the item at row y, column x sits at index y × 4 + x. The list stays empty when
	/// Init returns early.
	/// </summary>
	List<CollectionItem> saveCollectionList = new List<CollectionItem> ();

	public MessageWindow collectionWindow;
	public GameObject scrollBgBase;

	public CollectionItem collectionItemBase;

	const int NumType = 12;
	const int Num = 4;
	const int FrameWidth = 400;

	public CollectionManager collectionManager;

	// Use this for initialization
	void Start ()
	{
		Init ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (collectionWindow.openFlag) {
			for (int i = 0, Count = saveCollectionList.Count; i < Count; i++) {
				if (saveCollectionList [i] == null) {
					continue;
				}
				// Passes the flat list index, so collectionNumList needs at least as many entries
				// as the list (48).
				saveCollectionList [i].Init (i, SaveData.instance.collectionNumList [i]);

			}
		}
	}

	public void OpenCollectionWindow ()
	{
		collectionWindow.openFlag = true;
		collectionManager.GetItemCheckAll ();
		for (int i = 0, Count = saveCollectionList.Count; i < Count; i++) {
			if (saveCollectionList [i] == null) {
				continue;
			}
			saveCollectionList [i].Init (i, SaveData.instance.collectionNumList [i]);
			
		}
	}
	



	void Init ()
	{

		if (collectionItemBase == null || scrollBgBase == null) {
			return;
		}
		float height = 140;
		for (int i = 0, Count = NumType; i < Count; i++) {
			GameObject bg = Instantiate (scrollBgBase);
			bg.transform.parent = scrollBgBase.transform.parent;
			bg.transform.localScale = Vector3.one;
			Vector3 pos = scrollBgBase.transform.localPosition;
			pos.y = scrollBgBase.transform.localPosition.y - i * height;
			bg.transform.localPosition = pos;

		}
		scrollBgBase.SetActive (false);

		// Example: a sprite width of 80 gives startX = -200 + 40 = -160, so the four columns sit
		// at -160, -60, 40 and 140.
		float startX = -FrameWidth / 2 + collectionItemBase.sprite.width / 2f;
		float offsetX = 100;

		for (int y = 0, CountY = NumType; y < CountY; y++) {
			for (int x = 0, CountX = Num; x < CountX; x++) {
				CollectionItem item = Instantiate (collectionItemBase);
				item.transform.parent = collectionItemBase.transform.parent;
				item.transform.localScale = Vector3.one;
				
				Vector3 pos = collectionItemBase.transform.localPosition;
				pos.y = collectionItemBase.transform.localPosition.y - y * height;
				pos.x = startX + x * offsetX;
				
				item.transform.localPosition = pos;
				
				item.Init (y, 0);
				saveCollectionList.Add (item);
			}
		}

		collectionItemBase.gameObject.SetActive (false);
	}



}
