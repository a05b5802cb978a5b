/*
 * One ground segment of the endless run. Change optionally picks a random size, resizes both
 * sprites and the collider, and resets and shows every score item. It then places the bonus item
 * and up to three obstacles, whose kind and chance depend on runGameManager.score. RunGameManager
 * calls it at setup and whenever the segment scrolls off the left edge.
 */
using UnityEngine;
using System.Collections.Generic;

public class GroundBase : MonoBehaviour
{

    public UISprite sprite;
    public UISprite sprite2;

    public BoxCollider collider;

    /// <summary>
    /// Scroll order, set and rotated by RunGameManager; a recycled segment is placed after the one
    /// holding 3.
    /// </summary>
    public int orderNo;

    /// <summary>
    /// Grid steps, not pixels: Change turns each height step into 50 and each width step into 100
    /// above the minimums.
    /// </summary>
    public int height = 1;
    public int width = 1;

    const int heightmin = 1300;
    const int widthmin = 300;

    public List<ScoreItem> itemList;

    public GameObject itemObject;
    public Obstacle obstacleObject;
    public Obstacle obstacleObject2;
    public Obstacle obstacleObject3;

    public RunGameManager runGameManager;

    // Use this for initialization
    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// With random false the current size is kept and the bonus item stays hidden; RunGameManager
    /// uses this to redraw a segment after clamping its height.
    /// </summary>
    public void Change(bool random)
    {
		//地形変更
        if (random)
        {
            // Int Random.Range excludes its upper bound, so height is 0 to 9 and width is 0 to 7.
            height = Random.Range(0, 10);
            width = Random.Range(0, 8);
        }

		//アイテムの配置
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].transform.localPosition = itemList[i].InitialPosition;
			itemList[i].gameObject.SetActive(true);
        }


        // Example: height 4 and width 3 give a 1500 by 600 sprite; the full range is 1300 to 1750
        // by 300 to 1000.
        sprite.height = heightmin + height * 50;
        sprite.width = widthmin + width * 100;
        sprite2.width = widthmin + width * 100;

        // Sets the top sprite on the upper edge of the main one.
        sprite2.transform.localPosition = Vector3.up * sprite.height;

        sprite.ResizeCollider();
        // Sets the collider depth to 200 after ResizeCollider has sized x and y from the sprite.
        collider.size = new Vector3(collider.size.x, collider.size.y, 200);

		//マメタネの処理
        itemObject.SetActive(random && Random.Range(0, 2) == 0);
        bool up = false;
        if (itemObject.activeSelf)
        {
            up = Random.Range(0, 2) == 0;
            if (!up)
            {
                itemObject.transform.localPosition = new Vector3((sprite.width / 2), sprite.height + 50, 0);
            }
            else
            {
                itemObject.transform.localPosition = new Vector3((sprite.width / 2), sprite.height +150, 0);
            }
        }
        else
        {
            up = false;
        }
		//障害物の処理
		if (runGameManager.score > 500)
		{
			//クマ移動かリス移動か？
			obstacleObject.mode = (Obstacle.Mode)Random.Range(0, 2);
		}
        //クマ
        if (runGameManager.score > 100)
        {
            if (obstacleObject.mode == Obstacle.Mode.Bear)
            {
				obstacleObject.transform.localPosition = new Vector3(sprite.width * Random.Range(0.15f, 0.95f), sprite.height + 30, 0);
			}
            else
            {
				//リス
                obstacleObject.transform.localPosition = new Vector3(sprite.width * Random.Range(0.15f, 0.95f), sprite.height + 40, 0);
			}

			// This runs only above 100 points, so below that the obstacle keeps its earlier active
			// state. Above it, showing the obstacle needs both a 1-in-3 roll and a width above 2.
			obstacleObject.gameObject.SetActive(Random.Range(0, 3) == 0 && width > 2);
        }
        //鳥
        if (runGameManager.score > 1000 && Random.Range(0, 3) == 0)
        {
            obstacleObject2.gameObject.SetActive(true);
            obstacleObject2.transform.localPosition = new Vector3(sprite.width * Random.Range(0.15f, 0.95f), 2156, 0);
        }
        else
        {
            obstacleObject2.gameObject.SetActive(false);
        }
        //木の実
        if (runGameManager.score > 1300 && Random.Range(0, 3) == 0)
        {
            obstacleObject3.gameObject.SetActive(true);
            // Placed 100 past the right edge, between 50 and 200 above the top.
            obstacleObject3.transform.localPosition = new Vector3(sprite.width + 100, sprite.height + 50 * Random.Range(1, 5), 0);
        }
        else
        {
            obstacleObject3.gameObject.SetActive(false);
        }
	}

}
