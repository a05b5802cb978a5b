/*
 * Cycles a UISprite through a list of sprite names, advancing to the next entry once the current
 * entry's changeTime has passed.
 */
using DarkTonic.MasterAudio;
using System;
using UnityEngine;

public class SpriteChangeAnimation : MonoBehaviour {
	[Serializable]
	public class ChangeSprite {
		public float changeTime;

		public string changeSpriteName;
	}

	public SpriteChangeAnimation.ChangeSprite[] changeList;

	public UISprite changeSprite;

	private float timer;

	private int num;

	// Update is called once per frame
	private void Update() {
		this.timer += Time.deltaTime;
		// changeList must hold at least one entry; after the last entry num wraps to 0 and the
		// timer restarts.
		if (this.changeList[this.num].changeTime <= this.timer) {
			this.timer = 0f;
			this.num++;
			if (this.changeList.Length <= this.num) {
				this.num = 0;
			}
			this.changeSprite.spriteName = this.changeList[this.num].changeSpriteName;
		}
	}
}
