/*
 * Shows a pop-up when the player's chance points are gone, offering ways to pass time or buy
 * lives, opening at a random chance taken from ad entry 22. Start decides once whether to open it.
 * The persisted NoLifeFlag keeps it from reopening until chance points rise above zero again.
 * Update hides the ad icon while the main manager's message window is open and restores it after
 * that window closes.
 */
using UnityEngine;

public class NoLifeWindow : MonoBehaviour
{
	
	
	
	/// <summary>
	/// Persisted in PlayerPrefs, so the window shows at most once each time the lives run out.
	/// </summary>
	const string NoLifeFlagKey = "NoLifeFlagKey";
	
	static public bool NoLifeFlag {
		set {
			if (value) {
				PlayerPrefs.SetInt (NoLifeFlagKey, 1);
			} else {
				PlayerPrefs.SetInt (NoLifeFlagKey, 0);
			}
		}
		get {
			// Any stored value other than 1, and a missing key, read as false.
			return PlayerPrefs.GetInt (NoLifeFlagKey, 0) == 1 ? true : false;
		}
	}



    public BuyDiamondButton lifePointBuyButton;
    public MessageWindow noLifeWindow;
    public UILabel titleLabel;
    public UILabel facebookButtonLabel;
    public UILabel tweetButtonLabel;

    public GameObject moreObject;


    public GameObject tapJoyObject;
    public GameObject appButton;
    
    //tapjoy使用
	bool tapJoyFlag;
    
    MainManager.AdList.Ad adFlag;
    
	public GameObject adIcon;
    
    // Use this for initialization
    void Start()
    {
		if(SaveData.instance.data.chancePoint > 0){
			NoLifeFlag = false;
		}
		// Returning here also skips activating appButton.
		if(NoLifeFlag){
			return;
		}

		// Needs at least one entry in the reward list.
		tapJoyObject.SetActive(DiamondShop.TapjoyAndCARewardList[0].show);
		
		
		adFlag =MainManager.instance.GetAdFlag(22);
		
		
		// Random.Range with integers returns 0 to 99, so a percentage of 30 opens the window in
		// about 30 of every 100 starts.
		if (SaveData.instance.data.chancePoint <= 0 && adFlag != null && Random.Range(0, 100) < adFlag.percentage) {
			noLifeWindow.openFlag = true;
			NoLifeFlag = true;
			if (MainManager.instance.GetLanguageIsJapanese(false)) {
				titleLabel.text = "ライフが回復するまでの\nひまつぶしに";
			} else {
				titleLabel.text = "No Life!!";
			}
			
			if(MainManager.instance.GetLanguageIsJapanese(true))
			{
				moreObject.SetActive(true);
				
			}else{
				moreObject.SetActive(false);
			}
			facebookButtonLabel.text = MainManager.instance.GetFacebookButtonLabel();
			tweetButtonLabel.text = MainManager.instance.GetTweetButtonLabel();
		}


		if (appButton != null) {
			appButton.SetActive(true);
		}
		
	}
	
	void Update () {
		
		if (MainManager.instance.tapJoyMessageWindow != null) {		
			if (adIcon.activeSelf&& MainManager.instance.tapJoyMessageWindow.openFlag){
				FinishAdIcon();
				
				tapJoyFlag = true;
			}
			
			if (tapJoyFlag&& adIcon.activeSelf  == false && MainManager.instance.tapJoyMessageWindow.openFlag == false){
				InitAdIcon();
				tapJoyFlag = false;
			}
		}
	}






    void Life()
    {
        FinishAdIcon();
        lifePointBuyButton.OpenBuyWindow();
    }



	void InitAdIcon(){
		adIcon.SetActive(true);
	}


	void FinishAdIcon(){
		adIcon.SetActive (false);
	}

}
