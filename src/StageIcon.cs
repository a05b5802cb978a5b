/*
 * Drives one stage button on the stage map. Init must run after stageIndex and the manager
 * references are set. It calls InitStageIndex, InitLock and InitStar in that order: the lock pass
 * reads catFlag and openFlag from the first pass, and the star pass reads unlockFlag from the lock
 * pass. Unlocked icons route touches to LoadStage, which opens the ready window through
 * StageSelectManager, while SetStageData records the stage in WorldManager. Textures given to
 * SetFriendIcon are rotated by Update every TextureChangeTime seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageIcon : MonoBehaviour
{
	/// <summary>
	/// Seconds each queued friend texture stays on screen before UpdateFacebookTexture moves to the
	/// next one.
	/// </summary>
	private const float TextureChangeTime = 2f;

	public StageSelectManager stageSelectManager;

	public StageMapManager stageMapManager;

	public UIDragCamera dragCamera;

	public CreateStageIcon createStageIcon;

	/// <summary>
	/// One-based stage number; stars are read at stageIndex-1 and the unlock check at stageIndex-2.
	/// </summary>
	public int stageIndex;

	/// <summary>
	/// Suffix of the "frame_6_" sprite used for stages without a cat or lock frame.
	/// </summary>
	public int imageIndex;

	public UISprite num1;

	public UISprite num2;

	public UISprite num3;

	public UISprite num4;

	public UISprite sprite;

	public bool catFlag;

	public bool openFlag;

	public bool treasureFlag;

	public string descriptionText;

	public BuyDiamondWindow.Category treasureCategory;

	public int treasureId;

	public int treasureNum;

	public UISprite lockIcon;

	/// <summary>
	/// Image id of the cat or event reward; reset to 1 before each lookup in InitStageIndex.
	/// </summary>
	public int catNo = 1;

	public bool unlockFlag { get; private set; }

	public int starTotal { get; private set; }

	private bool clearFlag;

	public UISprite star1;

	public UISprite star2;

	public UISprite star3;

	public Renderer friendIcon;

	/// <summary>
	/// Textures queued by SetFriendIcon; textureIndex is the one shown and the timer accumulates
	/// Time.deltaTime.
	/// </summary>
	private List<Texture2D> textureList = new List<Texture2D>();
	private float textureChangeTimer;
	private int textureIndex;

	private void Start()
	{

	}

	public void Init()
	{
		InitStageIndex();
		InitLock();
		InitStar();
	}
	public void InitCreateStageIcon(Tbl_Create_Stage createstage)
	{
		// InitStar takes its star count from this component in SelectStage mode, so this must run
		// before Init for that to apply.
		createStageIcon = gameObject.AddComponent<CreateStageIcon>();
		createStageIcon.userName = createstage.User_Name;
		createStageIcon.stageNo = createstage.Stage_No;
		createStageIcon.starNo = createstage.Star_Num;
		createStageIcon.stageData = createstage.Stage_Data;
	}

	private void Update()
	{
		UpdateFacebookTexture();
	}

	private void LoadStage()
	{
		// Static flag shared by all icons, so a touch opens nothing while ReadyActive is set.
		if (StageSelectManager.ReadyActive)
		{
			return;
		}

		StageSelectManager.ReadyActive = true;
		// Outside SelectStage mode the icon itself goes to the ready window; in SelectStage mode
		// the created-stage component goes instead.
		if (WorldManager.worldMode != WorldManager.Mode.SelectStage)
		{
			stageSelectManager.OpenReadyWindow(this, null, null);
		}
		else
		{
			stageSelectManager.OpenReadyWindow(null, null, createStageIcon);
		}
	}

	public void SetStageData()
	{
		WorldManager.SetStageNumber(stageIndex);
		// For stage 12 the label becomes "StageSelect_" plus the stage name plus "_12".
		stageSelectManager.playAnalyticsButton.label = "StageSelect_" + WorldManager.GetStageName() + "_" + stageIndex.ToString();

		stageMapManager.MoveCatIconPoint(transform.localPosition);
	}

	private void Num4SetActive(bool active)
	{
		// num4 may be unassigned, so every use of it is null-checked.
		if(num4 != null)num4.gameObject.SetActive(active);
	}
	private void InitStageIndex()
	{
		// Stages past the world's total are hidden and skip digit, cat and treasure setup.
		if (stageIndex > WorldManager.GetStageTotal())
		{
			gameObject.SetActive(false);
			return;
		}

		// One digit sits at x=0, two at -12/12, three keep their prefab positions, four at
		// -36/-12/12/36; all take y and z from num1.
		if (stageIndex < 10)
		{
			Num4SetActive(false);
			num3.gameObject.SetActive(false);
			num2.gameObject.SetActive(false);

			num1.transform.localPosition = new Vector3(0, num1.transform.localPosition.y, num1.transform.localPosition.z);
		}
		else if (stageIndex < 100)
		{
			Num4SetActive(false);
			num3.gameObject.SetActive(false);

			num2.transform.localPosition = new Vector3(-12, num1.transform.localPosition.y, num1.transform.localPosition.z);
			num1.transform.localPosition = new Vector3(12, num1.transform.localPosition.y, num1.transform.localPosition.z);
		}
		else if (stageIndex < 1000)
		{
			Num4SetActive(false);
		}
		else
		{
			Num4SetActive(true);
			if (num4 != null) num4.transform.localPosition = new Vector3(-36, num1.transform.localPosition.y, num1.transform.localPosition.z);

			num3.transform.localPosition = new Vector3(-12, num1.transform.localPosition.y, num1.transform.localPosition.z);
			num2.transform.localPosition = new Vector3(12, num1.transform.localPosition.y, num1.transform.localPosition.z);
			num1.transform.localPosition = new Vector3(36, num1.transform.localPosition.y, num1.transform.localPosition.z);
		}

		// Digits are peeled least significant first: 207 sets num1 to "num_7", num2 to "num_0" and
		// num3 to "num_2". Once index reaches 0, higher digit sprites keep their current names.
		int index = stageIndex;
		if (index > 0)
		{
			num1.spriteName = "num_" + (index % 10);
			index /= 10;
		}

		if (index > 0)
		{
			num2.spriteName = "num_" + (index % 10);
			index /= 10;
		}

		if (index > 0)
		{
			num3.spriteName = "num_" + (index % 10);
			index /= 10;
		}

		if (num4 != null && index > 0)
		{
			num4.spriteName = "num_" + (index % 10);
			index /= 10;
		}

		// Cat.
		if (WorldManager.worldMode == WorldManager.Mode.SelectStage)
		{
			// Takes the first cat whose stage_no matches; openFlag is set only when the user's cat
			// with the same image id has state04 of 0 or at least 100.
			if (MainManager.instance.catFlag)
			{
				catNo = 1;
				for (int i = 0, imax = SaveData.instance.mst_catList.Count; i < imax; ++i)
				{
					if (SaveData.instance.mst_catList[i] == null)
					{
						continue;
					}
					if (SaveData.instance.mst_catList[i].stage_no == stageIndex)
					{
						catFlag = true;
						catNo = SaveData.instance.mst_catList[i].image_id;

						if (MainManager.instance.GetLanguageIsJapanese(false))
						{
							descriptionText = SaveData.instance.mst_catList[i].description;
						}
						else
						{
							descriptionText = SaveData.instance.mst_catList[i].description_en;
						}

						for (int j = 0, jmax = SaveData.instance.tbl_user_catList.Count; j < jmax; ++j)
						{
							if (SaveData.instance.tbl_user_catList[j] == null)
							{
								continue;
							}
							if (SaveData.instance.tbl_user_catList[j].item_id == SaveData.instance.mst_catList[i].image_id)
							{
								if (SaveData.instance.tbl_user_catList[j].state04 == 0 || SaveData.instance.tbl_user_catList[j].state04 >= 100)
								{
									openFlag = true;
									break;
								}
							}
						}
						break;
					}
				}
			}
			if (catFlag)
			{
				// Cat sprite is pushed 100 along z and made square using its height.
				BuyDiamondWindow.SetSpriteName(sprite, BuyDiamondWindow.Category.Cat, catNo, false);

				sprite.transform.localPosition += Vector3.forward * 100;
				sprite.SetDimensions(sprite.height, sprite.height);
			}
			else
			{
				// Without a cat, stages 35, 60 and every 15th stage after 60 (75, 90, ...) show
				// the lock frame at native size.
				if (stageIndex == 35 || stageIndex == 60 || (stageIndex > 60 && (stageIndex - 60) % 15 == 0))
				{
					sprite.spriteName = "frame_6_stage_lock";
					sprite.MakePixelPerfect();
				}
				else sprite.spriteName = "frame_6_" + imageIndex;
			}
		}
		else
		{ // Treasure for event
			// On event maps the reward whose ptNeededEnd equals stageIndex becomes this icon's
			// treasure; missing reward data ends the method early.
			if (StageData.OldMapEventFlag)
			{
				catNo = 1;
				if(EventRankingManager.eventReward == null || EventRankingManager.eventReward.EventRewardBeanList == null) return;
				for (int i = 0, imax = EventRankingManager.eventReward.EventRewardBeanList.Length; i < imax; ++i)
				{
					if (EventRankingManager.eventReward.EventRewardBeanList[i] == null)
					{
						continue;
					}
					if (EventRankingManager.eventReward.EventRewardBeanList[i].ptNeededEnd == stageIndex) {
						treasureCategory = (BuyDiamondWindow.Category)EventRankingManager.eventReward.EventRewardBeanList[i].presentCatId;
						treasureId = EventRankingManager.eventReward.EventRewardBeanList[i].presentId;
						treasureNum = EventRankingManager.eventReward.EventRewardBeanList[i].presentVolume;
						treasureFlag = true;
						
						BuyDiamondWindow.SetSpriteName(sprite, treasureCategory, EventRankingManager.eventReward.EventRewardBeanList[i].presentId, false);
						
						sprite.SetDimensions(sprite.height, sprite.height);

						if (treasureCategory == BuyDiamondWindow.Category.Cat)
						{
							Vector3 pos = sprite.transform.localPosition;
							pos.z = 100;
							sprite.transform.localPosition = pos;
						}

						// Cat rewards get a fixed description, and openFlag is set when the user
						// owns any cat with that item id, with no state04 check here.
						if (treasureCategory == BuyDiamondWindow.Category.Cat)
						{
							catFlag = true;
							catNo = EventRankingManager.eventReward.EventRewardBeanList[i].presentId;
							
							if (MainManager.instance.GetLanguageIsJapanese(false))
							{
								descriptionText = "ステージをクリアしてね。";
							}
							else
							{
								descriptionText = "Please clear the stage.";
							}
							

							for (int j = 0, jmax = SaveData.instance.tbl_user_catList.Count; j < jmax; ++j)
							{
								if (SaveData.instance.tbl_user_catList[j] == null)
								{
									continue;
								}
								if (SaveData.instance.tbl_user_catList[j].item_id == catNo)
								{
									openFlag = true;
									break;
								}
							}
						}

						break;
					}// END if
				}// END for
			}// END if
		}// END if
	}

	private void InitLock()
	{
		List<int> stageStars = WorldManager.GetStageStars();
		int stageStarsCount = WorldManager.GetStageStarsCount();

		// Stage 1 stays unlocked because index -1 is out of range; stage N otherwise unlocks when
		// stageStars[N-2] > 0, so stage 5 reads element 3.
		unlockFlag |= stageIndex == 1;
		if (stageIndex - 1 - 1 >= 0 && stageIndex - 1 - 1 < stageStarsCount)
		{
			unlockFlag = stageStars[stageIndex - 1 - 1] > 0;
		}

		clearFlag = false;
		if (stageIndex - 1 >= 0 && stageIndex - 1 < stageStarsCount)
		{
			clearFlag = stageStars[stageIndex - 1] > 0;
		}

		if (unlockFlag)
		{
			lockIcon.gameObject.SetActive(false);
			// Assumes a TouchMessage is attached; its first send slot is created if missing and
			// pointed at LoadStage on this object.
			TouchMessage touchMessage = GetComponent<TouchMessage>();

			if (touchMessage.sendObjects.Count <= 0)
			{
				touchMessage.sendObjects.Add(new TouchMessage.SendObject());
			}

			touchMessage.sendObjects[0].sendObject = gameObject;
			touchMessage.sendObjects[0].methodName = "LoadStage";
		}
		else
		{
			lockIcon.gameObject.SetActive(true);
			sprite.color = new Color(0, 0, 0, 1);

			num1.gameObject.SetActive(false);
			num2.gameObject.SetActive(false);
			num3.gameObject.SetActive(false);
			if (num4 != null) num4.gameObject.SetActive(false);

			// Removing TouchMessage makes locked icons ignore touches.
			Destroy(GetComponent<TouchMessage>());
		}

		// Cat icons the user has not opened are blacked out even when unlocked, except on stage 1.
		if (catFlag && !openFlag && stageIndex != 1)
		{
			sprite.color = Color.black;
		}
	}

	private void InitStar()
	{
		List<int> stageStars = WorldManager.GetStageStars();
		int stageStarsCount = WorldManager.GetStageStarsCount();

		// Stars come from stageStars[stageIndex-1]; in SelectStage mode a created-stage star count
		// replaces them.
		if (stageIndex - 1 < stageStarsCount)
		{
			starTotal = stageStars[stageIndex - 1];
		}

		if (WorldManager.worldMode == WorldManager.Mode.SelectStage)
		{
			if (createStageIcon != null)
			{
				starTotal = createStageIcon.starNo;
			}
		}

		if (unlockFlag)
		{
			// Earned stars switch to "star_1" and the rest keep their existing sprite; locked
			// icons hide all three.
			if (starTotal >= 1)
			{
				star1.spriteName = "star_1";
			}
			if (starTotal >= 2)
			{
				star2.spriteName = "star_1";
			}
			if (starTotal >= 3)
			{
				star3.spriteName = "star_1";
			}
		}
		else
		{
			star1.gameObject.SetActive(false);
			star2.gameObject.SetActive(false);
			star3.gameObject.SetActive(false);
		}
	}

	public void SetFriendIcon(Texture2D texture)
	{
		// Only the first texture is shown at once, when the material has none; later ones are
		// queued for rotation.
		if (texture == null || friendIcon == null || friendIcon.material == null)
			return;

		if (friendIcon.material.mainTexture == null)
		{
			SetTextureSize(texture);
			friendIcon.GetComponent<Renderer>().material.mainTexture = texture;
		}

		textureList.Add(texture);

		friendIcon.gameObject.SetActive(true);
	}

	void SetTextureSize(Texture2D texture)
	{
		// Fits the longer side to 99.99 while keeping the aspect ratio: a 200x100 texture gives a
		// scale of 99.99 by 49.995.
		float textureMaxSize = 99.99f;
		if (texture.width > texture.height)
		{
			float height = textureMaxSize * (texture.height) / texture.width;
			
			friendIcon.transform.localScale = new Vector3(textureMaxSize, height, friendIcon.transform.localScale.z);
		}
		else
		{
			float width = textureMaxSize * (texture.width) / texture.height;
			
			friendIcon.transform.localScale = new Vector3(width, textureMaxSize, friendIcon.transform.localScale.z);
		}
	}

	void UpdateFacebookTexture()
	{
		// Rotation needs two or more textures; the index wraps to 0, and a null entry still uses
		// up its 2-second slot without changing the icon.
		if (textureList.Count <= 1)
			return;

		textureChangeTimer += Time.deltaTime;
		if (textureChangeTimer >= TextureChangeTime)
		{
			textureChangeTimer = 0;
			++textureIndex;

			if (textureIndex >= textureList.Count)
				textureIndex = 0;

			if (textureList[textureIndex] != null)
			{
				SetTextureSize(textureList[textureIndex]);
				friendIcon.GetComponent<Renderer>().material.mainTexture = textureList[textureIndex];
			}
		}
	}
}
