using UnityEngine;

/// <summary>
/// A cell of the board. What it holds (the stage mark type, the colour, the special block) moves
/// on as blocks fall; the plate stays with the cell. A press catches it.
/// </summary>
public class Block : MonoBehaviour {
	public UISprite sprite;
	public UISprite hideSprite;	// the mark of a special block
	public UISprite plateSprite;
	public BlockManager blockManager;
	public int plateLife;
	public bool catchForgive = true;

	// type: the CreateBlock.ModeString index of the stage mark; color: -1 for none (a rock, a rainbow).
	[System.NonSerialized] public int type, color, x, y;
	[System.NonSerialized] public BlockManager.Type special = BlockManager.Type.Total;
	[System.NonSerialized] public bool released;

	void OnPress(bool pressed) {
		if(pressed) {
			blockManager.Catch(this);
		}
	}

	public void Show() {
		sprite.gameObject.SetActive(!released);
		if(special == BlockManager.Type.SameColorRelease) {
			sprite.spriteName = "block_19_1";
		} else if(color < 0) {
			// A mark of no colour: a rock, a pad, an obstacle (the sprite the editor draws over a block).
			sprite.spriteName = type == 14 ? CreateBlock.FrontSpriteName[type] : CreateBlock.SpriteName[type];
		} else {
			sprite.spriteName = "block_" + (color + 1) + "_1";
		}
		// The cage over its block, or the mark of a special block.
		hideSprite.gameObject.SetActive(!released && (type == 17 || special != BlockManager.Type.Total && special != BlockManager.Type.SameColorRelease));
		if(type == 17) {
			hideSprite.spriteName = CreateBlock.SpriteName[type];
		}
		switch(special) {
		case BlockManager.Type.Bomb: hideSprite.spriteName = "block_icon_1"; break;
		case BlockManager.Type.CrossRelease: hideSprite.spriteName = "block_icon_2"; break;
		case BlockManager.Type.VerticalRelease:
		case BlockManager.Type.HorizontalRelease:
			hideSprite.spriteName = "block_27_1";
			hideSprite.transform.localEulerAngles = special == BlockManager.Type.VerticalRelease ? Vector3.forward * 90f : Vector3.zero;
			break;
		}
		plateSprite.gameObject.SetActive(plateLife > 0);
		plateSprite.spriteName = "block_6_" + plateLife;
	}
}
