using UnityEngine;

// Only the settings the ads and social buttons read, until issue 10 brings DiamondShop.cs into the build; the lead
// drops this file then. The lines are DiamondShop.cs's own.
public class DiamondShop : MonoBehaviour {

  //UnityAds回数限定用の判定キー
  public const string UnityAdsStartKey = "UnityAdsStartKey";
  /// <summary>
  /// Stored inverted: 0 means true, so a missing key reads as true.
  /// </summary>
  public static bool UnityAdsStart {
    get {
      return PlayerPrefs.GetInt(UnityAdsStartKey, 0) == 0;
    }
    set {
      PlayerPrefs.SetInt(UnityAdsStartKey, (value == true ? 0: 1));
    }
  }

  public static string ResultSocialURL = string.Empty;   //ネイティブで投稿する際のリンクURL（Android版）
  public static string ResultSocialURLiOS = string.Empty;   //ネイティブで投稿する際のリンクURL（iOS版）

  //UnityAds動画利用判別キー
  //0 = 利用不可
  //1 = 今日のみ
  //2 = 起動時
  //3 = いつでも
  public static UnityAdsType unityAdsType = UnityAdsType.None;

  //広告動画の表示回数（1日に表示できる回数）
  public static int UnityAdsDailyDispNum = 1;

  //UnityAds動画利用可
  public static bool UnityAdsActive {
    get {
      // Ads are unavailable while chancePoint is 5 or more, whatever unityAdsType is. None and Max
      // always return false.
      if(SaveData.instance.data.chancePoint >= 5) {
        return false;
      }
      if(unityAdsType == UnityAdsType.AnyTime) {;
        return true;
      }
      if(unityAdsType == UnityAdsType.Daily) {
        if(SaveData.instance.data.unityAdsDaily < UnityAdsDailyDispNum) {
          return true;
        }
      }
      if(unityAdsType == UnityAdsType.Start) {
        if(UnityAdsStart) {
          return true;
        }
      }
      return false;
    }
    // Assigning true does nothing; assigning false records one view. Daily counts views up to
    // UnityAdsDailyDispNum and saves, Start clears the launch flag, and AnyTime is never used up.
    set {
      if(value) {
        return;
      }
      if(unityAdsType == UnityAdsType.Daily) {
        if(SaveData.instance.data.unityAdsDaily < UnityAdsDailyDispNum) {
          SaveData.instance.data.unityAdsDaily ++;
          SaveData.instance.Save();
        }
      }
      if(unityAdsType == UnityAdsType.Start) {
        if(UnityAdsStart) {
          UnityAdsStart = false;
        }
      }
    }
  }

  //広告動画の利用場所及び方法
  public enum UnityAdsType {
    None = 0,
    Daily,
    Start,
    AnyTime,
    Max,
  }

  //CA バナーOnOff数値キー
  public const string BannerDispKey = "BannerDispKey";
  //CA バナー表示用（TW版はBannerDisp使用。それ以外は国番号=０）
  public static bool BannerDisp {
    get {
      int iDefault = 0;
      // Stored inverted like the other flags here: 0 means show, so the banner shows until the
      // server turns it off.
      return PlayerPrefs.GetInt(BannerDispKey, iDefault) == 0;
    }
    set {
      PlayerPrefs.SetInt(BannerDispKey, (value == true ? 0: 1));
    }
  }

  //広告動画の無料回復上限数
  public static int UnityAdsHeartMaxNum = 5;

  public static bool FacebookFlag = false;
}
