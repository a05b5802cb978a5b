/*
 * Shows a paged help viewer, grouped into tabs described by HelpStatus entries, whose pages are
 * loaded by name through resourcesBytesLoader. OpenHelp starts the flow, and InitPaper loads the
 * current tab's page using the prefix for the current language. The page-step and tab-change
 * methods keep the page number on that tab's HelpStatus, so each tab resumes where it was left.
 * Finishing the help stores a PlayerPrefs flag that other code reads through HelpFlag.
 */
using UnityEngine;
using System.Collections.Generic;

public class HelpManager : MonoBehaviour {

	[System.Serializable]
	public class HelpStatus
	{
		public List<UISprite> tabSpriteList;
		public List<UILabel> tabLabelList;
		public string tabTextJp;
		public string tabTextEn;
		public string spriteNameJp = "help_jp_";
		public string spriteNameEn = "help_jp_";
		public int paperMax = 8;
		/// <summary>
		/// Starts at -1 so that InitPaper moves a never-opened tab to page 1; after that it holds
		/// the last page shown on this tab.
		/// </summary>
		public int paperNo = -1;
	}
	public List<HelpStatus> helpStatusList = new List<HelpStatus>();
	public int statusIndex;
	

	[SerializeField]
	Color tabColorOn = Color.white;
	[SerializeField]
	Color tabColorOff = Color.white;

	public ResourcesBytesLoader resourcesBytesLoader;
	public GameObject helpPaper;
	public UISprite prevPaperButton;
	public UISprite nextPaperButton;
	public UILabel pageIndexLabel;
	public UILabel endLabel;
	public GameObject endObject;
	public GameObject flagEndObject;

	public UIPanel endPanel;

	string paperName;
	public string HelpFlagKey = "HelpFlagKey";
	
	/// <summary>
	/// Null when the list is empty or statusIndex is past its end; the wrapper properties below
	/// then fall back to empty names and zero.
	/// </summary>
	HelpStatus HelpStatusNow
	{
		get
		{
			if(helpStatusList == null || helpStatusList.Count <= 0 || helpStatusList.Count <= statusIndex)
			{
				return null;
			}
			return helpStatusList[statusIndex];
		}
	}
	string SpriteNameJp
	{
		get
		{
			return HelpStatusNow != null 
				? HelpStatusNow.spriteNameJp
				: string.Empty;
		}
	}
	
	string SpriteNameEn
	{
		get
		{
			return HelpStatusNow != null 
				? HelpStatusNow.spriteNameEn
					: string.Empty;
		}
	}
	
	int PaperMax
	{
		get
		{
			return HelpStatusNow != null 
				? HelpStatusNow.paperMax
					: 0;
		}
	}
	
	int PaperNo
	{
		get
		{
			return HelpStatusNow != null 
				? HelpStatusNow.paperNo
					:0;
		}
		set
		{
			if(HelpStatusNow != null)
			{
				HelpStatusNow.paperNo = value;
			}
		}
	}

	/// <summary>
	/// A stored 1 reads as true; only true is ever written, so setting false leaves the stored
	/// value as it is.
	/// </summary>
	public bool HelpFlag
	{
		get
		{
			return PlayerPrefs.GetInt(HelpFlagKey, 0) == 1 ? true : false;
		}
		set
		{
			if(value)
			{
				PlayerPrefs.SetInt(HelpFlagKey,1);
			}
		}
	}


	public void OpenHelp()
	{
		resourcesBytesLoader.uiPanel = endPanel;
		InitPaper();

		if(endLabel)
		{
			endLabel.text = MainManager.instance.GetLanguageIsJapanese(false) ? "閉じる" : "Close";
		}

		if(flagEndObject)
		{
			flagEndObject.SetActive(HelpFlag);
		}
	}

	void InitPaper()
	{
		helpPaper.SetActive(true);
		paperName = MainManager.instance.GetLanguageIsJapanese(false) 
			? SpriteNameJp
				: SpriteNameEn;
		if(PaperNo <= 0)
		{
		    PaperNo = 1;
		}
		// The resource name is the prefix plus the page number, so prefix help_jp_ and page 3 give
		// help_jp_3.
		resourcesBytesLoader.Set(paperName + PaperNo);
		
		SetPageIndex();
		SetTabColor(statusIndex);
	}

	void NextPaper()
	{
		// With paperMax 8 on page 8, the increment gives 9 and the clamp brings it back to 8.
		PaperNo ++;
		if(PaperNo >= PaperMax)
		{
			PaperNo = PaperMax;
		}
		SetPageIndex();
		
		resourcesBytesLoader.Set(paperName + PaperNo);
	}
	
	void PrevPaper()
	{
		PaperNo --;
		if(PaperNo <= 1)
		{
			PaperNo = 1;
		}
		SetPageIndex();
		
		resourcesBytesLoader.Set(paperName + PaperNo);
	}
	
	void EndPaper()
	{
		HelpFlag = true;
		
		helpPaper.SetActive(false);
	}
	
	void SetPageIndex()
	{
		// Shows e.g. 3/8; the end object appears only on the last page, and each arrow hides at
		// its own limit.
		pageIndexLabel.text = PaperNo + "/" + PaperMax;
		if(endObject)
		{
			endObject.gameObject.SetActive(PaperNo == PaperMax);
		}
		prevPaperButton.gameObject.SetActive(PaperNo > 1);
		nextPaperButton.gameObject.SetActive(PaperNo < PaperMax);
	}

	void ChangeHelp(string stringIndex)
	{
		var index = int.Parse(stringIndex);

		if(index == statusIndex)
		{
			return;
		}

		// The old index is kept so that an out-of-range tab index is undone instead of leaving the
		// viewer on a missing tab.
		var tmpIndex = statusIndex;
		statusIndex = index;

		if(HelpStatusNow == null)
		{
			statusIndex = tmpIndex;
		}
		else
		{
			InitPaper();
		}
	}
	void SetTabColor(int onIndex)
	{
		Color tmpColor;	
		var languageJp = MainManager.instance.GetLanguageIsJapanese(true);
		// Each non-null tab gets the on color only when its index matches onIndex, and its labels
		// are retitled in the current language.
		for(int m = 0, mLen = helpStatusList.Count; m < mLen; m++)
		{
			if(helpStatusList[m] == null)
			{
				continue;
			}

			tmpColor = m != onIndex ? tabColorOff : tabColorOn;
			for(int i = 0, iLen = helpStatusList[m].tabSpriteList.Count; i < iLen; i++)
			{
				if(helpStatusList[m].tabSpriteList[i] == null)
				{
					continue;
				}
				helpStatusList[m].tabSpriteList[i].color = tmpColor;
			}
			
			for(int i = 0, iLen = helpStatusList[m].tabLabelList.Count; i < iLen; i++)
			{
				if(helpStatusList[m].tabLabelList[i] == null)
				{
					continue;
				}
				helpStatusList[m].tabLabelList[i].color = tmpColor;
				helpStatusList[m].tabLabelList[i].text = !languageJp ? helpStatusList[m].tabTextEn : helpStatusList[m].tabTextJp;
			}
		}
	}
}
