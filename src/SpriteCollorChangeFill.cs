/*
 * Tints changeSprite from its fill amount using thresholds listed in ascending order. Fill at or
 * below the first threshold takes the first color, and fill above the last threshold takes the
 * last. Between two thresholds the color blends linearly.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteCollorChangeFill : MonoBehaviour {
	

	public UISprite changeSprite;

	[System.Serializable]
	public class ChangeColorList{
		public Color color;
		public float changenum;
	}

	public List<ChangeColorList> changeColorList;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		for(int i=0;i<changeColorList.Count; i++){
			// The loop stops at the first entry whose threshold lies below the fill and whose next
			// threshold is at or above it.
			if(changeColorList[i].changenum < changeSprite.fillAmount){
				//一番最後のリストだったら
				if(i == changeColorList.Count -1){
					changeSprite.color = changeColorList[i].color;
					return;
				}
				//changeColorList[i + 1].changenum == changeSprite.fillAmount
				else if(changeColorList[i+1].changenum == changeSprite.fillAmount){
					changeSprite.color = changeColorList[i + 1].color;
					return;
				}
				//changeColorList[i + 1].changenum > changeSprite.fillAmountだった場合
				else if(changeColorList[i + 1].changenum > changeSprite.fillAmount){

					float hosei = Mathf.Abs((changeColorList[i].changenum - changeColorList[i+1].changenum));

					//i + 1の色とiの色の差の計算(rgba)
					float a = (changeColorList[i+1].color.r - changeColorList[i].color.r) * ((changeColorList[i+1].changenum - changeSprite.fillAmount) / (changeColorList[i + 1].changenum - changeColorList[i].changenum));
					float b = (changeColorList[i+1].color.g - changeColorList[i].color.g) * ((changeColorList[i+1].changenum - changeSprite.fillAmount) / (changeColorList[i + 1].changenum - changeColorList[i].changenum));
					float c = (changeColorList[i+1].color.b - changeColorList[i].color.b) * ((changeColorList[i+1].changenum - changeSprite.fillAmount) / (changeColorList[i + 1].changenum - changeColorList[i].changenum));
					Color d = new Color(a,b,c,0);

					changeSprite.color = changeColorList[i+1].color - d;
					return;
				}
			}else{
				changeSprite.color = changeColorList[i].color;
				if(i == 0){
					return;
				}
			}
		}
	}
}
