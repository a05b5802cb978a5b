using UnityEngine;

/// <summary>
/// One animal's status: its picture, name, description, strokes and meals against what it needs,
/// and its size; the name can be changed from here.
/// </summary>
public class CatStatusWindow : MonoBehaviour {
	public MessageWindow catStatusWindow;
	public NameInputWindow nameInputWindow;
	public CatManager catManager;
	public UILabel nameLabel;
	public UILabel descriptionLabel;
	public UILabel strokeLabel;
	public UILabel eatLabel;
	public UILabel sizeLabel;
	CatIcon catIcon;

	public void Open(int catNo, int identityNo, float scale, CatIcon catIcon) {
		this.catIcon = catIcon;
		Tbl_User_Item cat = SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Cat, catNo, identityNo);
		Mst_Cat mstCat = SaveData.instance.SearchCat(catNo);
		catManager.scale = scale;
		catManager.ChangeAtlas(catNo, identityNo);
		nameLabel.text = cat.name;
		descriptionLabel.text = MainManager.Japanese(false) ? mstCat.description : mstCat.description_en;
		strokeLabel.text = cat.state01 + "/" + mstCat.need_stroke;
		eatLabel.text = cat.state02 + "/" + mstCat.need_eat;
		sizeLabel.text = (int)(scale * 100) + "%";
		catStatusWindow.Open();
	}

	/// <summary>
	/// The name button: the name window takes over.
	/// </summary>
	void ChangeName() {
		catStatusWindow.Close();
		nameInputWindow.OpenCatName(nameLabel.text, catIcon.catManager.catNo, catIcon.catManager.identityNo);
	}
}
