/*
 * HelpOpen shows the first message window, and HelpStart closes it and shows the page at helpid.
 * NextHelp then advances one page at a time. After the last page it hides help, removes the
 * dimming and calls raceModeManager.TutorialEnd.
 */
using UnityEngine;
using System.Collections.Generic;

public class RaceTutorial : MonoBehaviour {
	public List<GameObject> helpList;
	public MessageWindow firstWindow;//start
	public GameObject helpWindow;

	//helpid
	public int helpid;
	public RaceModeManager raceModeManager;
	
	//開始ボタンが押された時のメソッド
	public void HelpOpen(){
		//firstWindowをOpen
		firstWindow.Open();
		//helpを非表示
		helpWindow.SetActive(false);
	}

	//FirstOpen
	public void HelpStart(){
		//Close
		firstWindow.Close();
		//helpWindow表示
		helpWindow.SetActive(true);
		//helpWindow 1つ目表示
		helpList[helpid].SetActive(true);
	}
	
	//次のヘルプを表示
	public void NextHelp(){
		//helpListの中の次のヘルプがなかったら
		if(helpid + 1 >= helpList.Count){
			//窓を閉じる
			helpWindow.SetActive(false);
			//背景の暗転を消す
			firstWindow.fillter.SetActive(false);
			raceModeManager.TutorialEnd();
		}else{
			helpList[helpid].SetActive(false);
			helpList[helpid + 1].SetActive(true);
			helpid ++;
		}
	}
}
