/*
 * Handles the Android back button by choosing a scene to load from the name of the currently
 * loaded scene and a few static flags. Execute only calls ModeBack, which is static so other code
 * can trigger the same back behaviour. The four ranking flags are public static state that any
 * code can set; this class only reads them. Each scene switch that happens also sends an analytics
 * event naming the source and target scenes.
 */
using UnityEngine;
using SageLib;
using Cross;
using Cross.Android.Analytics;

public class AndroidBackButtonCustom : Cross.Android.AndroidBackButton
{
	//イベントランキングフラグ
	public static bool EventRankingFlag;
	public static bool WeeklyEventRankingFlag;
	public static bool NormalRankingFlag;
	public static bool RaceRankingFlag;

	protected override void Execute()
	{
		//一つ前のシーンにLoad
        ModeBack();
	}

	public static void ModeBack()
	{
		//広告再生中の場合は処理をスキップ
		if (UnityAdsButton.VideoPlaying) return;

        //現在のシーンが...
        switch (Application.loadedLevelName)
        {
            //以下の場合は戻る動作を省略
            case "Title":
                break;
            //以下ならStageSelect000に戻る
            case "Ranking":
                SceneManager2.instance.Load("StageSelect000");
                break;
            //条件を満たしていたら
            case "StageSelect000":
                //通常
                if (!AndroidBackButtonCustom.EventRankingFlag && !AndroidBackButtonCustom.NormalRankingFlag && !AndroidBackButtonCustom.WeeklyEventRankingFlag)
                {
                    var saveData = SaveData.instance;
                    //ケージ開始フラグがONならCageへ
                    if (saveData != null && saveData.data != null && saveData.data.cageStartFlag)
                    {
                        SceneManager2.instance.Load("Cage");
                        AnalyticsManager.SendEvent("StageSelect", "Click", "StageSelect_Cage");
                    }
                    else
                    {
                        SceneManager2.instance.Load("Title");
                        AnalyticsManager.SendEvent("StageSelect", "Click", "StageSelect_Title");
                    }
                    break;
                }
                //イベント
                break;
            //以下ならケージごとに飛び先を変える
            case "Cage":
                // In visit mode the back button is ignored in Cage.
                if (VisitManager.VisitMode)
                {
                    break;
                }
                //レースからは飛ばない
                if (!AndroidBackButtonCustom.RaceRankingFlag)
                {
                    // An interstitial ad is requested before the scene switch whenever the race
                    // flag is clear.
                    MainManager.instance.PlaySpecialAd(Cross.AdSetting.ScreenSwitchingInterstitical);
                    var saveData = SaveData.instance;
                    // This is the reverse of the StageSelect000 choice: with cageStartFlag set,
                    // Cage goes back to Title, otherwise it goes back to StageSelect000.
                    if (saveData != null && saveData.data != null && saveData.data.cageStartFlag)
                    {
                        SceneManager2.instance.Load("Title");
                        AnalyticsManager.SendEvent("Cage", "Click", "Cage_Title");
                    }
                    else
                    {
                        SceneManager2.instance.Load("StageSelect000");
                        AnalyticsManager.SendEvent("Cage", "Click", "Cage_StageSelect");
                    }
                    break;
                }
                break;
        }
	}
}
