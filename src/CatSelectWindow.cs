using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The animal list of the cage: an icon for each animal the player has and a locked one for each
/// still to get. Tapping an icon puts the animal in the cage or takes it out. In pairing mode two
/// grown animals are chosen; when their time is up they have a young one, who waits to be taken.
/// </summary>
public class CatSelectWindow : MonoBehaviour {
	const int Columns = 4;
	const float IconDistance = 110f;
	/// <summary>
	/// Seconds a pair takes to have a young one, and the young one's size in percent.
	/// </summary>
	const int CoupleTime = 3600;
	const int BabyScale = 50;

	/// <summary>
	/// Set before the cage scene loads again: the window opens there.
	/// </summary>
	public static bool CatSelectOpenFlag;

	public CageManager cageManager;
	public MessageWindow catSelectWindow;
	public CatIcon catIconBase;
	public UILabel desLabel;
	public GameObject catBuyButtonObject;
	public GameObject selectButtonObject;
	public GameObject catOverBackButton;
	public UILabel selectButtonLabel;
	public UILabel valueLabel;
	public BuyDiamondButton button;
	public BuyDiamondButton diamondButton;
	public BillingControllerCustom catBuyButton;
	public NameInputWindow babyNameInputWindow;
	/// <summary>
	/// Added to the hearts' scale: they beat.
	/// </summary>
	public Vector3 heartScale;
	public bool couplingFlag;
	public CatIcon[] couplingCatList = new CatIcon[2];
	List<CatIcon> iconList = new List<CatIcon>();

	void Start() {
		catIconBase.gameObject.SetActive(false);
		CreateIconList();
		if(CatSelectOpenFlag) {
			CatSelectOpenFlag = false;
			Open();
		}
	}

	void Update() {
		heartScale = Vector3.one * 0.1f * Mathf.Sin(Time.time * 2 * Mathf.PI);
	}

	public void Open() {
		EndCoupling();
		CreateIconList();
		SetDesLabel();
		catSelectWindow.Open();
	}

	public void SetDesLabel() {
		if(couplingFlag) {
			desLabel.text = MainManager.Japanese(false) ? "ミックスするどうぶつを\n2匹えらんでね。" : "Choose two animals to mix.";
		}
		else {
			desLabel.text = MainManager.Japanese(false) ? "タップでお部屋に出し入れできるよ。" : "Tap to put in or take out.";
		}
	}

	public CatIcon GetCatIcon(int catNo, int identityNo) {
		return iconList.Find(icon => icon.item != null && icon.catManager.catNo == catNo && icon.catManager.identityNo == identityNo);
	}

	void CreateIconList() {
		foreach(CatIcon icon in iconList) {
			Destroy(icon.gameObject);
		}
		iconList.Clear();
		List<Tbl_User_Item> cats = SaveData.instance.tbl_user_catList;
		foreach(Tbl_User_Item cat in cats) {
			if(cat.use_flag != (int)ORMAccess.UseFlagType.Sell) {
				AddIcon(cat.item_id, cat);
			}
		}
		foreach(Mst_Cat mstCat in SaveData.instance.mst_catList) {
			if(!cats.Exists(cat => cat.item_id == mstCat.id)) {
				AddIcon(mstCat.id, null);
			}
		}
	}

	/// <summary>
	/// An icon for an animal of the player's (a row) or a locked one (no row).
	/// </summary>
	void AddIcon(int catNo, Tbl_User_Item cat) {
		CatIcon icon = Instantiate(catIconBase);
		icon.transform.parent = catIconBase.transform.parent;
		icon.transform.localScale = catIconBase.transform.localScale;
		icon.transform.localPosition = catIconBase.transform.localPosition + new Vector3(iconList.Count % Columns * IconDistance, -(iconList.Count / Columns) * IconDistance, 0);
		icon.name = string.Concat("CatIcon", catNo, "_", cat == null ? 0 : cat.state03);
		icon.cageManager = cageManager;
		icon.mstCat = SaveData.instance.SearchCat(catNo);
		icon.item = cat;
		icon.useFlag = cat == null ? (int)ORMAccess.UseFlagType.Get : cat.use_flag;
		icon.catManager.catNo = catNo;
		icon.catManager.identityNo = cat == null ? 0 : cat.state03;
		icon.catManager.scale = cat == null || cat.state04 <= 0 ? 1f : cat.state04 / 100f;
		icon.catManager.iconFlag = true;
		icon.catManager.nonWall = true;
		icon.nameLabel.text = cat == null ? string.Empty : cat.name;
		icon.lockSprite.gameObject.SetActive(cat == null);
		icon.checkSprite.gameObject.SetActive(cat != null && cat.use_flag >= (int)ORMAccess.UseFlagType.Cage1);
		icon.babySprite.gameObject.SetActive(icon.catManager.scale < 1f);
		icon.heartSprite.gameObject.SetActive(false);
		icon.gameObject.SetActive(true);
		iconList.Add(icon);
	}

	/// <summary>
	/// The server has answered for a waiting young one (its row; null on failure): it is the
	/// player's, its parents are free again, and it gets its name.
	/// </summary>
	public void SetUseFlag(Tbl_User_Item cat) {
		catOverBackButton.SetActive(true);
		if(cat == null) {
			cageManager.OpenCatOverWindow(MainManager.Japanese(false) ? "通信エラーです。" : "Network Error.");
			return;
		}
		cageManager.catOverWindow.Close();
		foreach(Tbl_User_Item parent in SaveData.instance.tbl_user_catList) {
			if(parent.use_flag == (int)ORMAccess.UseFlagType.CouplingEnd) {
				SaveData.instance.UpdateItemUseFlag(ORMAccess.CategoryType.Cat, parent.item_id, parent.state03, ORMAccess.UseFlagType.Get);
			}
		}
		CreateIconList();
		babyNameInputWindow.OpenCatName(cat.name, cat.item_id, cat.state03);
	}

	#region Pairing
	/// <summary>
	/// Pairing mode on or off; the chosen pair is let go.
	/// </summary>
	public void ChangeCouplingMode() {
		couplingFlag = !couplingFlag;
		for(int i = 0; i < couplingCatList.Length; i++) {
			if(couplingCatList[i] != null) {
				couplingCatList[i].heartSprite.gameObject.SetActive(false);
			}
			couplingCatList[i] = null;
		}
		SetDesLabel();
	}

	public void AddCouplingCatArray(CatIcon catIcon) {
		couplingCatList[couplingCatList[0] == null ? 0 : 1] = catIcon;
	}

	public void RemoveCouplingCatArray(CatIcon catIcon) {
		for(int i = 0; i < couplingCatList.Length; i++) {
			if(couplingCatList[i] == catIcon) {
				couplingCatList[i] = null;
			}
		}
	}

	/// <summary>
	/// The chosen pair leaves the cage and is mixing until its time (state05) is up.
	/// </summary>
	public void StartCoupling() {
		if(couplingCatList[0] == null || couplingCatList[1] == null) {
			return;
		}
		foreach(CatIcon icon in couplingCatList) {
			CatManager cat = icon.catManager;
			if(icon.checkSprite.gameObject.activeSelf) {
				cageManager.ChangeCatAtlas(cat.catNo, cat.identityNo, cat.scale);
			}
			SaveData.instance.UpdateItemUseFlag(ORMAccess.CategoryType.Cat, cat.catNo, cat.identityNo, ORMAccess.UseFlagType.Coupling);
			SaveData.instance.oRMAccess.UpdateDataState(ORMAccess.CategoryType.Cat, cat.catNo, cat.identityNo, (int)ORMAccess.StateType.CoupleTime, SaveData.Now() + CoupleTime);
		}
		ChangeCouplingMode();
		CreateIconList();
	}

	/// <summary>
	/// Mixing animals whose time is up have a young one of the kind of one of them; it waits to be
	/// taken and they wait with it.
	/// </summary>
	void EndCoupling() {
		List<Tbl_User_Item> cats = SaveData.instance.tbl_user_catList;
		List<Tbl_User_Item> parents = cats.FindAll(cat => cat.use_flag == (int)ORMAccess.UseFlagType.Coupling && cat.state05 <= SaveData.Now());
		if(parents.Count == 0) {
			return;
		}
		int catNo = parents[Random.Range(0, parents.Count)].item_id;
		int identityNo = 0;
		foreach(Tbl_User_Item cat in cats) {
			if(cat.item_id == catNo) {
				identityNo = Mathf.Max(identityNo, cat.state03 + 1);
			}
		}
		SaveData.instance.oRMAccess.InsertDataItem(ORMAccess.CategoryType.Cat, catNo, 0, 0, identityNo, BabyScale, 0, 0, 0, 0, 0, 0, ORMAccess.UseFlagType.Waiting);
		foreach(Tbl_User_Item parent in parents) {
			SaveData.instance.UpdateItemUseFlag(ORMAccess.CategoryType.Cat, parent.item_id, parent.state03, ORMAccess.UseFlagType.CouplingEnd);
		}
	}
	#endregion
}
