using System.Collections.Generic;
using Cross.Android;
using ObveZa.MonoBehaviour.WWW.Json;
using UnityEngine;

public class DiamondShop : MonoBehaviour {

  private const float DistanceY  = -90f;

  //広告動画が利用可能になるステージ設定
  public const string AdDispStageKey = "AdDispStageKey";
  public static int AdDispStage {
    get {
      // The default 99999 means the ad stage is out of reach until the server sends a value.
      return PlayerPrefs.GetInt(AdDispStageKey, 99999);
    }
    set {
      PlayerPrefs.SetInt(AdDispStageKey, value);
    }
  }

  //広告動画設定（このユーザーが広告動画を利用可能か判定用）
  public const string AdUserNoKey = "AdUserNoKey";
  public static int AdUserNo {
    get {
      // -1 means no ad user is set; InitFlag also writes it back on every load.
      return PlayerPrefs.GetInt(AdUserNoKey, -1);
    }
    set {
      PlayerPrefs.SetInt(AdUserNoKey, value);
    }
  }

  public static bool AdUserCheck {
    get {
      // This is false when save data is not loaded yet, and otherwise true only when the saved
      // adUser equals the stored number.
      return SaveData.instance != null && SaveData.instance.data != null && SaveData.instance.data.adUser == AdUserNo;
    }
  }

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

  private static bool RewardDispFlag = false;
  private static bool RewardTopFlag = false;
  /// <summary>
  /// The order must follow TapjoyPlace, because the load code fills these by index 0 to 5. Items
  /// start with 0% and are hidden, then InitTapjoyAndCAReward sets them to 100%.
  /// </summary>
  public static List<TapjoyAndCAReward> TapjoyAndCARewardList = new List<TapjoyAndCAReward>() {
    new TapjoyAndCAReward(false, 0, DiamondShop.TapjoyPlace.DiamondShop),
    new TapjoyAndCAReward(false, 0, DiamondShop.TapjoyPlace.NoLife),
    new TapjoyAndCAReward(false, 0, DiamondShop.TapjoyPlace.StageSelect),
    new TapjoyAndCAReward(false, 0, DiamondShop.TapjoyPlace.FurnitureShop),
    new TapjoyAndCAReward(false, 0, DiamondShop.TapjoyPlace.NormalShop),
    new TapjoyAndCAReward(false, 0, DiamondShop.TapjoyPlace.CoinShop)
  };

  public static int ItemPackPriceJp = 240;
  public static string ItemPackPriceEn = "1.99";
  public static int ItemPackNum = 1;
  public static string ItemPackDesJp = "[5F5F5FFF]￥588[-]→￥240";
  public static string ItemPackDesEn = "[5F5F5FFF]＄5.49[-]→＄1.99";
  public static bool ItemPackFlag = false;
  public static bool ItemPackTopFlag = true;

  public static bool EventButtonActive = false;//イベントのバナー表示可否
  public static bool WeeklyEventButtonActive = false;//週間イベントのバナー表示可否
  public static bool DifficultStageButtonActive = false;//高難度ステージのバナー表示可否
  public static bool DifficultStageFree = false;//高難度ステージ無料化可否
  public static bool VisitButtonActive = false;//味方待機処理のバナー表示可否
  public static bool RaceButtonActive = false;//レース機能のバナー表示可否

  public static int ResultFooterAdPercentage = 0;//リザルト時のCAが挟まれる確率
  public static int ResultFooterNormalPercentage = 0;//リザルト時の遷移が挟まれる確率
  public static int ResultFooterAdNum = 0;//リザルト時のCAが挟まれる確率変更ステージ
  public static int ResultFooterNormalNum = 0;//リザルト時の遷移が挟まれる確率変更ステージ

  public static int ResultHeaderPercentage = 0;//リザルト時の遷移が挟まれる確率（リザルト画像展開中）
  public static int ResultHeaderNum = 0;//リザルト時のCAが挟まれる確率変更ステージ

  public static bool RouletteTwitterFlag = false;//ガシャで削除パスを出すか
  public static bool ResultSocialFlag = false;  //リザルトボタンをネイティブで投稿する
  public static string ResultSocialURL = string.Empty;   //ネイティブで投稿する際のリンクURL（Android版）
  public static string ResultSocialURLiOS = string.Empty;   //ネイティブで投稿する際のリンクURL（iOS版）
  
  //SNSフレンドの氷解けキー
  public const int frendsVisit = 8;

  public static bool SaleFlag = false;
  public static bool CoinSaleFlag = false;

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

  //hp回復可利用サービス状態変数
  public static bool RecoveryStaminaFlag = true;
  //hp回復初期値
  public const int RecoveryStaminaDefaultNum = 8;
  public static int RecoveryStaminaNum = RecoveryStaminaDefaultNum;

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

  //コインをダイアモンドで払うフラグ用変数（SDKサーバから値を受け取る用）
  public static bool StrokeCoinFlag = true;

  public static bool FirstDefaultSceneFlag = false;

  //レア毛玉ガシャがボタンが表示されるかの
  public static bool GachaButtonFlag = true;

  //アプリ招待ボタンを表示フラグ
  public static bool InviteButtonFlag = false;


  //ステージクリア時に解放できるステージを開くにダイアモンドを使用するフラグキー
  public const string StageUnlockDiamondNumKey = "StageUnlockDiamondNumKey";
  //既定値　１０
  public const int StageUnlockDiamondDefaultNum = 10;
  //ステージクリア時に解放できるステージを開くにダイアモンドを使用するフラグ（こちらはキーを元に値を取得）
  public static int StageUnlockDiamondNum {
    get {
      return PlayerPrefs.GetInt(StageUnlockDiamondNumKey, StageUnlockDiamondDefaultNum);
    }
    set {
      PlayerPrefs.SetInt(StageUnlockDiamondNumKey, value);
    }
  }

  // ステージ解放をダイアモンドでする時の使用するキー
  public const string StageUnlockDiamondKey = "StageUnlockDiamondKey";
  // ステージ解放をダイアモンドでする時使う
  public static bool StageUnlockDiamond {
    get {
      // The inverted convention applies to every *PriceTypeDiamond, StageUnlockDiamond, FreeStage,
      // FreeStroke and MixTimeUse flag. 0, and therefore no stored key, means true.
      return PlayerPrefs.GetInt(StageUnlockDiamondKey, 0) == 0;
    }
    set {
      PlayerPrefs.SetInt(StageUnlockDiamondKey, (value == true ? 0: 1));
    }
  }

  //ステージ解放時に使用するセールフラグキー
  public const string StageUnlockSaleKey = "StageUnlockSaleKey";
  //ステージ解放時に使用するセールフラグ（キーから値を取得）
  public static bool StageUnlockSale {
    get {
      // Sale flags use the opposite convention: 1 means true, so a missing key reads as not on
      // sale. The same holds for HeartSale, HammerSale, ShuffleSale, Heart_2Sale,
      // StageSelectionButton and FirstSaleFlag.
      return PlayerPrefs.GetInt(StageUnlockSaleKey, 0) == 1;
    }
    set {
      PlayerPrefs.SetInt(StageUnlockSaleKey, (value == false ? 0: 1));
    }
  }

  //フリーステージの実施時間キー
  public const string FreeStageTimeKey = "FreeStageTimeKey";
  public const int FreeStageDefaultTime = 3600;
  //フリーステージの実施時間値（キーから値を取得）
  public static int FreeStageTime {
    get {
      return PlayerPrefs.GetInt(FreeStageTimeKey, FreeStageDefaultTime);
    }
    set {
      PlayerPrefs.SetInt(FreeStageTimeKey, value);
    }
  }

  //フリーステージの金額キー
  public const string FreeStagePriceKey = "FreeStagePriceKey";
  //ダイヤ
  public const int FreeStageDefaultPrice = 30;
  //フリーステージの金額値（キーから値を取得）
  public static int FreeStagePrice {
    get {
      return PlayerPrefs.GetInt(FreeStagePriceKey, FreeStageDefaultPrice);
    }
    set {
      PlayerPrefs.SetInt(FreeStagePriceKey, value);
    }
  }

  //フリーステージをダイアモンド払うフラグキー
  public const string FreeStagePriceTypeDiamondKey = "FreeStagePriceTypeDiamondKey";
  //フリーステージをダイアモンド払いにする
  public static bool FreeStagePriceTypeDiamond {
    get {
      return PlayerPrefs.GetInt(FreeStagePriceTypeDiamondKey, 0) == 0;
    }
    set {
      PlayerPrefs.SetInt(FreeStagePriceTypeDiamondKey, (value == true ? 0: 1));
    }
  }

  //フリーステージフラグキー
  public const string FreeStageKey = "FreeStageKey";
  //フリーステージ
  public static bool FreeStage {
    get {
      return PlayerPrefs.GetInt(FreeStageKey, 0) == 0;
    }
    set {
      PlayerPrefs.SetInt(FreeStageKey, (value == true ? 0: 1));
    }
  }

  //フリー手数キー
  public const string FreeStrokeTimeKey = "FreeStrokeTimeKey";
  public const int FreeStrokeDefaultTime = 120;
  //フリー手数（キーから値を取得）
  public static int FreeStrokeTime {
    get {
      return PlayerPrefs.GetInt(FreeStrokeTimeKey, FreeStrokeDefaultTime);
    }
    set {
      PlayerPrefs.SetInt(FreeStrokeTimeKey, value);
    }
  }

  //フリー手数の金額キー
  public const string FreeStrokePriceKey = "FreeStrokePriceKey";
  //ダイヤ
  public const int FreeStrokeDefaultPrice = 30;
  //フリー手数の金額値（キーから値を取得）
  public static int FreeStrokePrice {
    get {
      return PlayerPrefs.GetInt(FreeStrokePriceKey, FreeStrokeDefaultPrice);
    }
    set {
      PlayerPrefs.SetInt(FreeStrokePriceKey, value);
    }
  }

  //フリー手数をダイアモンド払うフラグキー
  public const string FreeStrokePriceTypeDiamondKey = "FreeStrokePriceTypeDiamondKey";
  //フリー手数をダイアモンド払いにする
  public static bool FreeStrokePriceTypeDiamond {
    get {
      return PlayerPrefs.GetInt(FreeStrokePriceTypeDiamondKey, 0) == 0;
    }
    set {
      PlayerPrefs.SetInt(FreeStrokePriceTypeDiamondKey, (value == true ? 0: 1));
    }
  }

  //フリー手数フラグキー
  public const string FreeStrokeKey = "FreeStrokeKey";
  //フリー手数
  public static bool FreeStroke {
    get {
      return PlayerPrefs.GetInt(FreeStrokeKey, 0) == 0;
    }
    set {
      PlayerPrefs.SetInt(FreeStrokeKey, (value == true ? 0: 1));
    }
  }

  //ミックス時間及び倍数の初期値
  public const string MixTimeDefault = "8_100&4_50&2_20&1_10";
  //ミックス時間及び倍数キー
  public const string MixTimeDefaultKey = "MixTimeDefaultKey";
  //サーバからミックスの各情報を取得
  public static string MixTime {
    get {
      return PlayerPrefs.GetString(MixTimeDefaultKey, MixTimeDefault);
    }
    set {
      PlayerPrefs.SetString(MixTimeDefaultKey, value);
    }
  }

  //ミックスの倍数キー
  public const string MixTimeMagniKey = "MixTimeMagniKey";
  //ミックスの倍数
  public static float MixTimeMagni {
    get {
      return PlayerPrefs.GetFloat(MixTimeMagniKey, 1f);
    }
    set {
      PlayerPrefs.SetFloat(MixTimeMagniKey, value);
    }
  }

  //ミックスで経過する時間及び倍数を決めるフラグキー
  public const string MixTimeUseKey = "MixTimeUseKey";
  //ミックスで経過する時間及び倍数を決めるフラグ
  public static bool MixTimeUse {
    get {
      return PlayerPrefs.GetInt(MixTimeUseKey, 0) == 0;
    }
    set {
      PlayerPrefs.SetInt(MixTimeUseKey, (value == true ? 0: 1));
    }
  }

  //コレクション解放キー
  public const string DressUpUnlockLevelKey = "DressUpUnlockLevelKey";
  public const int DressUpDefaultUnlockLevel = 10;
  //コレクション解放用レベルを決める
  public static int DressUpUnlockLevel {
    get {
      return PlayerPrefs.GetInt(DressUpUnlockLevelKey, DressUpDefaultUnlockLevel);
    }
    set {
      PlayerPrefs.SetInt(DressUpUnlockLevelKey, value);
    }
  }

  //コレクション枠拡大キー
  public const string DressCapacityPriceKey = "DressCapacityPriceKey";
  public const int DressCapacityPriceDefault = 10;
  //コレクションキャパ拡大用の価格を決める
  public static int DressCapacityPrice {
    get {
      return PlayerPrefs.GetInt(DressCapacityPriceKey, DressCapacityPriceDefault);
    }
    set {
      PlayerPrefs.SetInt(DressCapacityPriceKey, value);
    }
  }

  //ダイヤで購入するフラグキー
  public const string DressCapacityPriceTypeDiamondKey = "DressCapacityPriceTypeDiamondKey";
  //ダイヤかコインで買うを選ぶフラグ
  public static bool DressCapacityPriceTypeDiamond {
    get {
      return PlayerPrefs.GetInt(DressCapacityPriceTypeDiamondKey, 0) == 0;
    }
    set {
      PlayerPrefs.SetInt(DressCapacityPriceTypeDiamondKey, (value == true ? 0: 1));
    }
  }

  //ＨＰの回復時間金額キー
  public const string StaminaPlusSecKey = "StaminaPlusSecKey";
  public const int StaminaPlusSecDefault = 1;
  //ＨＰの回復時間金額（キーから値を取得）
  public static int StaminaPlusSec {
    get {
      return PlayerPrefs.GetInt(StaminaPlusSecKey, StaminaPlusSecDefault);
    }
    set {
      PlayerPrefs.SetInt(StaminaPlusSecKey, value);
    }
  }

  //ステージ解放時ハート増加数について
  //ユーザ所有ハート＋ｎステージ解放時にのステージ解放時増加ハート
  //キー
  public const string CreatesStageAddHaertNumKey = "CreatesStageAddHaertNumKey";
  public const int CreatesStageAddHaertNumDefault = 1;
  //ステージ解放時ハート増加の量を計算
  public static int CreatesStageAddHaertNum {
    get {
      return PlayerPrefs.GetInt(CreatesStageAddHaertNumKey, CreatesStageAddHaertNumDefault);
    }
    set {
      PlayerPrefs.SetInt(CreatesStageAddHaertNumKey, value);
    }
  }

  //連続ログイン回数キー
  public const string ClerConditionis24hourKey = "ClerConditionis24hourKey";
  //連続ログイン回数既定値（※TW版）
  public const int ClerConditionis24hourDefault = 25;
  //連続ログイン回数
  public static int ClerConditionis24hour {
    get {
      return PlayerPrefs.GetInt(ClerConditionis24hourKey, ClerConditionis24hourDefault);
    }
    set {
      // Write-once: once the key exists, further assignments do nothing. Clearing the key with
      // PlayerPrefs.DeleteKey is the only way to store a new value.
      if(!PlayerPrefs.HasKey(ClerConditionis24hourKey)) {
        PlayerPrefs.SetInt(ClerConditionis24hourKey, value);
      }
    }
  }

  //連続ログインボーナス数
  public const string ClerBonus24hourKey = "ClerBonus24hourKey";
  //連続ログインボーナス数既定値（※TW版）
  public const int ClerBonus24hourDefault = 10;
  //連続ログインボーナス数
  public static int ClerBonus24hour {
    get {
      return PlayerPrefs.GetInt(ClerBonus24hourKey, ClerBonus24hourDefault);
    }
    set {
      if(!PlayerPrefs.HasKey(ClerBonus24hourKey)) {
        PlayerPrefs.SetInt(ClerBonus24hourKey, value);
      }
    }
  }

  //ログインボーナスに特別なアイテムを表示させる
  public class LoginBonusItem {
    public bool diamond;
    public int itemNum;
    public string des;
    public string desEn;
    public LoginBonusItem(bool diamond, int itemNum, string des, string desEn) {
      this.diamond = diamond;
      this.itemNum = itemNum;
      this.des = des;
      this.desEn = desEn;
    }
  }

  public static List<LoginBonusItem> LoginBonusItemList = new List<LoginBonusItem>();
  //ログインボーナスアイテムキー
  public const string LoginBonusItemKey = "LoginBonusItemKey";
  //ログインボーナスアイテム表示する際に参照するリストの値
  public const string LoginBonusItemDefault = "1_100_ _ &1_100_ _ &1_100_ _ &1_100_ _ &1_100_ _ &1_100_ _ &1_300_+200_+200";
  public static string LoginBonusItemString {
    get {
      return PlayerPrefs.GetString(LoginBonusItemKey, LoginBonusItemDefault);
    }
    set {
      PlayerPrefs.SetString(LoginBonusItemKey, value);
    }
  }

  //ログインボーナスのインスタンス処理
  public static List<LoginBonusItem> SetLoginBonusList() {
    // The format is entries split by '&' with fields split by '_': type, count, Japanese text,
    // English text. In "1_300_+200_+200", 1 is not 0, so diamond is false, with count 300 and text
    // "+200".
    string[] val = LoginBonusItemString.Split('&');
    string[] work = null;
    bool success = false;
    int type = 0, itemNum = 0;
    string des = string.Empty, desEn = string.Empty;
    LoginBonusItemList.Clear();
    if(val != null) {
      for(int i = 0, max = val.Length; i < max; i++) {
        // Empty entries, such as those from a trailing '&', are skipped.
        if(string.IsNullOrEmpty(val[i])) {
          continue;
        }
        work = val[i].Split('_');
        success = false;
        // Entries with fewer than four fields, or with any empty field among the first four, are
        // dropped.
        if(work != null && work.Length >= 4
          && !string.IsNullOrEmpty(work[0])
          && !string.IsNullOrEmpty(work[1])
          && !string.IsNullOrEmpty(work[2])
          && !string.IsNullOrEmpty(work[3])
          ) {
          success = TryPerceInt(work[0], out type);
          success &= TryPerceInt(work[1], out itemNum);
          des = work[2];
          desEn = work[3];
          if(success) {
            // A type field of 0 marks the item as diamonds; any other value means not diamonds.
            LoginBonusItemList.Add(new LoginBonusItem(type == 0, itemNum, des, desEn));
          }
        }
      }
    }
    return null;
  }

  //しんどい間隔キー
  public const string FeelingTimeKey = "FeelingTimeKey";
  public const int FeelingDefaultTime = 3600;
  //しんどい間隔値
  public static int FeelingTime {
    get {
      return PlayerPrefs.GetInt(FeelingTimeKey, FeelingDefaultTime);
    }
    set {
      PlayerPrefs.SetInt(FeelingTimeKey, value);
    }
  }

  //病気期間キー
  public const string DiseaseTimeKey = "DiseaseTimeKey";
  public const int DiseaseDefaultTime = 432000;
  //病気期間値
  public static int DiseaseTime {
    get {
      return PlayerPrefs.GetInt(DiseaseTimeKey, DiseaseDefaultTime);
    }
    set {
      PlayerPrefs.SetInt(DiseaseTimeKey, value);
    }
  }

  //経過しんどい間隔キー
  public const string FeelingRandomTimeKey = "FeelingRandomTimeKey";
  public const int FeelingDefaultRandomTime = 600;
  //経過しんどい間隔値
  public static int FeelingRandomTime {
    get {
      return PlayerPrefs.GetInt(FeelingRandomTimeKey, FeelingDefaultRandomTime);
    }
    set {
      PlayerPrefs.SetInt(FeelingRandomTimeKey, value);
    }
  }

  //おつかれさまダイアログの経験値と銀毛玉量キー
  public const string FeelingExpAndCoinKey = "FeelingExpAndCoinKey";
  //おつかれさまダイアログの経験値と銀毛玉量初期値
  public const string FeelingDefaultExpAndCoin = "1_1";
  //おつかれさまダイアログの経験値と銀毛玉量
  public static string FeelingExpAndCoinString {
    get {
      return PlayerPrefs.GetString(FeelingExpAndCoinKey, FeelingDefaultExpAndCoin);
    }
    set {
      PlayerPrefs.SetString(FeelingExpAndCoinKey, value);
    }
  }

  //経験値と銀毛玉量のインスタンス
  public struct ExpAndCoin {
    public int exp;
    public int coin;
    public ExpAndCoin(int exp, int coin) {
      this.exp = exp;
      this.coin = coin;
    }
  }

  //おつかれさまダイアログの経験値と銀毛玉量
  public static ExpAndCoin FeelingExpAndCoin {
    // Only the first two '_' fields are read, and a missing, empty or non-integer field stays 0.
    // "1_1" gives exp 1, coin 1.
    get {
      int exp = 0, coin = 0;
      string[] work = FeelingExpAndCoinString.Split('_');
      if(work != null) {
        for(int i = 0, max = work.Length; i < max; i++) {
          if(string.IsNullOrEmpty(work[i])) {
            continue;
          }
          switch(i) {
          case 0: TryPerceInt(work[0], out exp); break;
          case 1: TryPerceInt(work[1], out coin); break;
          }
        }
      }
      return new ExpAndCoin(exp, coin);
    }
  }

  //薬の花の個数キー
  public const string MedicinePriceKey = "MedicinePriceKey";
  public const int MedicinePriceDefault = 3;
  //薬の花の個数
  public static int MedicinePrice {
    get {
      return PlayerPrefs.GetInt(MedicinePriceKey, MedicinePriceDefault);
    }
    set {
      PlayerPrefs.SetInt(MedicinePriceKey, value);
    }
  }

  //ダイヤで購入するフラグキー
  public const string MedicinePriceTypeDiamondKey = "MedicinePriceTypeDiamondKey";
  //ダイヤかコインで買うを選ぶフラグ
  public static bool MedicinePriceTypeDiamond {
    get {
      return PlayerPrefs.GetInt(MedicinePriceTypeDiamondKey, 0) == 0;
    }
    set {
      PlayerPrefs.SetInt(MedicinePriceTypeDiamondKey, (value == true ? 0: 1));
    }
  }


  //5分広場日間のプレイ可能回数キー
  public const string RaceDailyKey = "RaceDailyKey";
  public const int RaceDailyDefault = 3;
  //5分広場日間のプレイ可能回数を決める
  public static int RaceDaily {
    get {
      return PlayerPrefs.GetInt(RaceDailyKey, RaceDailyDefault);
    }
    set {
      PlayerPrefs.SetInt(RaceDailyKey, value);
    }
  }
  //5分広場のイージーの獲得ポイントキー
  public const string RacePointEasyKey = "RacePoint_Easy_Key";
  //5分広場のイージーの獲得ポイント初期値
  public const string RacePointEasyDefault = "15&8&3&1";
  //5分広場のイージーの獲得ポイント
  public static string RacePointEasy {
    get {
      return PlayerPrefs.GetString(RacePointEasyKey, RacePointEasyDefault);
    }
    set {
      PlayerPrefs.SetString(RacePointEasyKey, value);
    }
  }
  //5分広場のノーマルの獲得ポイントキー
  public const string RacePointNormalKey = "RacePoint_Normal_Key";
  //5分広場のノーマルの獲得ポイント初期値
  public const string RacePointNormalDefault = "30&16&6&1";
  //5分広場のノーマルの獲得ポイント
  public static string RacePointNormal {
    get {
      return PlayerPrefs.GetString(RacePointNormalKey, RacePointNormalDefault);
    }
    set {
      PlayerPrefs.SetString(RacePointNormalKey, value);
    }
  }
  //5分広場のハードの獲得ポイントキー
  public const string RacePointHardKey = "RacePoint_Hard_Key";
  //5分広場のハードの獲得ポイント初期値
  public const string RacePointHardDefault = "45&24&9&1";
  //5分広場のハードの獲得ポイント
  public static string RacePointHard {
    get {
      return PlayerPrefs.GetString(RacePointHardKey, RacePointHardDefault);
    }
    set {
      PlayerPrefs.SetString(RacePointHardKey, value);
    }
  }

  //チャートブースト動画パーセンテージキー
  public const string ChartboostParcentKey = "ChartboostParcentKey";
  public const int ChartboostParcentDefault = 0;
  //チャートブースト動画パーセンテージ
  public static int ChartboostParcent {
    get {
      return PlayerPrefs.GetInt(ChartboostParcentKey, ChartboostParcentDefault);
    }
    set {
      PlayerPrefs.SetInt(ChartboostParcentKey, value);
    }
  }

  //ハートの価格キー
  public const string HeartPriceKey = "HeartPriceKey";
  //デフォルト価格
  public const int HeartDefaultPrice = 10;
  //ハートの価格（キーから値を取得）
  public static int HeartPrice {
    get {
      return PlayerPrefs.GetInt(HeartPriceKey, HeartDefaultPrice);
    }
    set {
      PlayerPrefs.SetInt(HeartPriceKey, value);
    }
  }

  //ダイヤ払いフラグキー
  public const string HeartPriceTypeDiamondKey = "HeartPriceTypeDiamondKey";
  //ハートの価格をダイヤ払い（キーから値を取得）
  public static bool HeartPriceTypeDiamond {
    get {
      return PlayerPrefs.GetInt(HeartPriceTypeDiamondKey, 0) == 0;
    }
    set {
      PlayerPrefs.SetInt(HeartPriceTypeDiamondKey, (value == true ? 0: 1));
    }
  }

  //セールフラグキー
  public const string HeartSaleKey = "HeartSaleKey";
  //ハートのセール
  public static bool HeartSale {
    get {
      return PlayerPrefs.GetInt(HeartSaleKey, 0) == 1;
    }
    set {
      PlayerPrefs.SetInt(HeartSaleKey, (value == false ? 0: 1));
    }
  }

  //スコアボードのハンマー価格
  public const string HammerPriceKey = "HammerPriceKey";
  //デフォルト価格
  public const int HammerDefaultPrice = 8;
  //スコアボードのハンマー価格
  public static int HammerPrice {
    get {
      return PlayerPrefs.GetInt(HammerPriceKey, HammerDefaultPrice);
    }
    set {
      PlayerPrefs.SetInt(HammerPriceKey, value);
    }
  }

  //スコアボードのハンマーをダイアで買うフラグキー
  public const string HammerPriceTypeDiamondKey = "HammerPriceTypeDiamondKey";
  //スコアボードのハンマー価格をダイア払いするか
  public static bool HammerPriceTypeDiamond {
    get {
      return PlayerPrefs.GetInt(HammerPriceTypeDiamondKey, 0) == 0;
    }
    set {
      PlayerPrefs.SetInt(HammerPriceTypeDiamondKey, (value == true ? 0: 1));
    }
  }

  //ハンマーセールフラグキー
  public const string HammerSaleKey = "HammerSaleKey";
  //スコアボードのハンマーのセールかどうか
  public static bool HammerSale {
    get {
      return PlayerPrefs.GetInt(HammerSaleKey, 0) == 1;
    }
    set {
      PlayerPrefs.SetInt(HammerSaleKey, (value == false ? 0: 1));
    }
  }

  //スコアボードのシャッフル価格キー
  public const string ShufflePriceKey = "ShufflePriceKey";
  //デフォルト価格
  public const int ShuffleDefaultPrice = 5;
  //スコアボードのシャッフル価格キー
  public static int ShufflePrice {
    get {
      return PlayerPrefs.GetInt(ShufflePriceKey, ShuffleDefaultPrice);
    }
    set {
      PlayerPrefs.SetInt(ShufflePriceKey, value);
    }
  }

  //スコアボードのシャッフルをダイアで買うフラグキー
  public const string ShufflePriceTypeDiamondKey = "ShufflePriceTypeDiamondKey";
  //スコアボードのシャッフル価格をダイア払いする
  public static bool ShufflePriceTypeDiamond {
    get {
      return PlayerPrefs.GetInt(ShufflePriceTypeDiamondKey, 0) == 0;
    }
    set {
      PlayerPrefs.SetInt(ShufflePriceTypeDiamondKey, (value == true ? 0: 1));
    }
  }

  //スコアボードのシャッフルセールフラグキー
  public const string ShuffleSaleKey = "ShuffleSaleKey";
  //スコアボードのシャッフルセールかどうか
  public static bool ShuffleSale {
    get {
      return PlayerPrefs.GetInt(ShuffleSaleKey, 0) == 1;
    }
    set {
      PlayerPrefs.SetInt(ShuffleSaleKey, (value == false ? 0: 1));
    }
  }

  /// <summary>
  /// ゲームメイン画面にステージ選択をボタン表示させるためのキー値
  /// </summary>
  public const string StageSelectionButtonKey = "StageSelectionButtonKeyStageSelectionButtonKey";

  /// <summary>
  /// ゲームメイン画面にステージ選択をボタン表示させるための値
  /// </summary>
  /// <value><c>true</c> if stage selection button; otherwise, <c>false</c>.</value>
  public static bool StageSelectionButton {
    get {
      return PlayerPrefs.GetInt(StageSelectionButtonKey, 0) == 1;
    }
    set {
      PlayerPrefs.SetInt(StageSelectionButtonKey, (value == false ? 0: 1));
    }
  }
  #region 【３６０度ガチャ】ステージガシャ関連処理
  // 【３６０度ガチャ】ステージ操作、スコアボード操作解放アイテムの初期値
  public const int Heart_2DefaultPrice = 10;
  // ステージ操作、スコアボード操作解放アイテム価格のキー
  public const string Heart_2PriceKey = "Heart_2PriceKey";
  // ステージ操作、スコアボード操作解放アイテム価格の値（キーから値を取得）
  public static int Heart_2Price {
    get {
      return PlayerPrefs.GetInt(Heart_2PriceKey, Heart_2DefaultPrice);
    }
    set {
      PlayerPrefs.SetInt(Heart_2PriceKey, value);
    }
  }

  // ステージ操作、スコアボード操作解放アイテムをダイヤで払うフラグキー
  public const string Heart_2PriceTypeDiamondKey = "Heart_2PriceTypeDiamondKey";
  // ステージ操作、スコアボード操作解放アイテムをダイアモンド払いにする
  public static bool Heart_2PriceTypeDiamond {
    get {
      return PlayerPrefs.GetInt(Heart_2PriceTypeDiamondKey, 0) == 0;
    }
    set {
      PlayerPrefs.SetInt(Heart_2PriceTypeDiamondKey, (value == true ? 0: 1));
    }
  }

  // ステージ操作、スコアボード操作解放アイテムのセール中かどうかのフラグキー
  public const string Heart_2SaleKey = "Heart_2SaleKey";
  // ステージ操作、スコアボード操作解放アイテムのセール状態を判定（キーから値を取得）
  public static bool Heart_2Sale {
    get {
      return PlayerPrefs.GetInt(Heart_2SaleKey, 0) == 1;
    }
    set {
      PlayerPrefs.SetInt(Heart_2SaleKey, (value == false ? 0: 1));
    }
  }

  // ステージ操作、スコアボード操作解放アイテムの保有最大数初期値
  public const int Heart_2MaxDefault = 5;
  // ステージ操作、スコアボード操作解放アイテムの保有最大数のキー
  public const string Heart_2MaxKey = "Heart_2MaxKey";
  // ステージ操作、スコアボード操作解放アイテムの保有最大数の値（キーから値を取得）
  public static int Heart_2Max {
    get {
      return PlayerPrefs.GetInt(Heart_2MaxKey, Heart_2MaxDefault);
    }
    set {
      PlayerPrefs.SetInt(Heart_2MaxKey, value);
    }
  }

  // ステージ操作、スコアボード操作解放回復時間初期値
  public const int Heart_2RecoverDefault = 30;
  // ステージ操作、スコアボード操作解放回復時間のキー
  public const string Heart_2RecoverKey = "Heart_2RecoverKey";
  // ステージ操作、スコアボード操作解放回復時間分を増加（キーから値を取得）
  public static int Heart_2Recover {
    get {
      return PlayerPrefs.GetInt(Heart_2RecoverKey, Heart_2RecoverDefault);
    }
    set {
      PlayerPrefs.SetInt(Heart_2RecoverKey, value);
    }
  }
  #endregion
  #region ステージ制操作機能実装追加処理
  // ステージ条作３６０度ガチャでゲット機能実装初期値
  public const int CreateStageGetCoinDefault = 10;
  // ステージ操作３６０度ガチャでゲット機能実装のキー
  public const string CreateStageGetCoinKey = "CreateStageGetCoinKey";
  // ステージ操作３６０度ガチャでゲット機能のコイン枚数（キーから値を取得）
  public static int CreateStageGetCoin {
    get {
      return PlayerPrefs.GetInt(CreateStageGetCoinKey, CreateStageGetCoinDefault);
    }
    set {
      PlayerPrefs.SetInt(CreateStageGetCoinKey, value);
    }
  }
  #endregion
  //初回遊び比較判定用フラグ
  private static bool firstLoad = true;

  //カリカリガシャで追加された特典用
  private const string FirstSaleFlagkey = "FirstSaleFlagkey";
  public static bool FirstSaleFlag {
    get {
      return PlayerPrefs.GetInt(FirstSaleFlagkey, 0) == 1;
    }
    set {
      PlayerPrefs.SetInt(FirstSaleFlagkey, (value == false ? 0: 1));
    }
  }

  private const string FirstSaleTimerKey = "FirstSaleTimerKey";
  public static int FirstSaleTimer {
    get {
      return PlayerPrefs.GetInt(FirstSaleTimerKey, 86400);
    }
    set {
      PlayerPrefs.SetInt(FirstSaleTimerKey, value);
    }
  }
  private const string FirstSaleStageKey = "FirstSaleStageKey";
  public static int FirstSaleStage {
    get {
      return PlayerPrefs.GetInt(FirstSaleStageKey, 10);
    }
    set {
      PlayerPrefs.SetInt(FirstSaleStageKey, value);
    }
  }

  public DiamondShopItem diamondShopItemBase;

  public DiamondShopItem itemPack;
  public UILabel itemPackTimer;

  public GameObject rewardObject;

  public GameObject tapJoyObject;

  private Vector3 pos;

  private static void InitTapjoyAndCAReward() {
    for(int i = 0, max = TapjoyAndCARewardList.Count; i < max; i++) {
      if(TapjoyAndCARewardList[i] == null) {
        continue;
      }
      TapjoyAndCARewardList[i].show = false;
      // Every place is reset to hidden and 100% before each load. Only places whose id appears in
      // the response are shown again with the server percentage.
      TapjoyAndCARewardList[i].caRewardPercentage = 100;
    }
  }

  /// <summary>
  /// index is the position in the server list, and bonusNum is shown only during the first-play
  /// bonus.
  /// </summary>
  public class DiamondInfo {
    public string productId;
    public int valueJP;
    public string valueEN;
    public int num;
    public string descriptionJP;
    public string descriptionEN;
    public string itemSpriteName;
    public int index;
    public string successMethodName;
    public bool saleFlag;
    public int bonusNum;
    public DiamondInfo(
      string productId,
      int valueJP, string valueEN,
      int num,
      string descriptionJP, string descriptionEN,
      string itemSpriteName,
      int index,
      string successMethodName,
      bool saleFlag,
      int bonusNum
    ) {
      this.productId = productId;
      this.valueJP = valueJP;
      this.valueEN = valueEN;
      this.num = num;
      this.descriptionJP = descriptionJP;
      this.descriptionEN = descriptionEN;
      this.itemSpriteName = itemSpriteName;
      this.index = index;
      this.successMethodName = successMethodName;
      this.saleFlag = saleFlag;
      this.bonusNum = bonusNum;
    }
    public DiamondInfo(int num, int valueJP, string itemSpriteName, int index = 0, string descriptionJP = "", string descriptionEN = "")
      : this(null, valueJP, null, num, descriptionJP, descriptionEN, itemSpriteName, index, null, false, 0) {}
  }

  /// <summary>
  /// These built-in packs are used until a response carries a non-empty productList, which replaces
  /// them all.
  /// </summary>
  public static List<DiamondInfo> diamondInfoList = new List<DiamondInfo>() {
    new DiamondInfo("diamond1", 240, "1.99", 20, string.Empty, string.Empty, "diamond_1", 0, "BuySuccessDiamond", false, 1),
    new DiamondInfo("diamond2", 600, "4.99", 50, string.Empty, string.Empty, "diamond_1", 1, "BuySuccessDiamond", false, 5),
    new DiamondInfo("diamond3", 1200, "9.99", 100, string.Empty, string.Empty, "diamond_1", 2, "BuySuccessDiamond", false, 10),
    new DiamondInfo("diamond4", 3600, "29.99", 330, "+10%", "+10%", "diamond_1", 3, "BuySuccessDiamond", false, 30),
    new DiamondInfo("diamond5", 6000, "49.99", 600, "+20%", "+20%", "diamond_1", 4, "BuySuccessDiamond", false, 50)
  };

  private void Start() {

    // The reward row and the Tapjoy banner depend on the last successful LoadProductInfo. Index 0
    // is the DiamondShop place.
    rewardObject.SetActive(RewardDispFlag);
    tapJoyObject.SetActive(TapjoyAndCARewardList[(int)TapjoyPlace.DiamondShop].show);

    // With RewardTopFlag, the reward row takes the first slot and the whole pack list moves one
    // step of DistanceY (-90) down. This must run before the packs are laid out from the base
    // position.
    if(RewardTopFlag) {
      rewardObject.transform.localPosition = diamondShopItemBase.transform.localPosition;
      pos = rewardObject.transform.localPosition;
      pos.y += DistanceY;
      diamondShopItemBase.transform.localPosition = pos;
    }

    bool flg = false;
    // While the starter pack is on sale, the pack list moves a further 130 down to make room for
    // it. With base y = 0 and the reward row on top, packs start at y = -220.
    if(SaveData.instance.data.StarterTimer > 0) {
      itemPack.gameObject.SetActive(true);
      flg = true;
      pos = diamondShopItemBase.transform.localPosition;
      pos.y += -130;
      diamondShopItemBase.transform.localPosition = pos;
      itemPack.velueLabel.text = Global.country == "JP" ? "￥" + DiamondShop.ItemPackPriceJp : "＄" + DiamondShop.ItemPackPriceEn;
    }

    // The template is enabled before cloning so the clones start active, then disabled after the
    // loop so only the copies show.
    diamondShopItemBase.gameObject.SetActive(true);
    DiamondShopItem diamondShopItem = null;
    Vector3 lp = Vector3.zero;
    for(int i = 0, max = diamondInfoList.Count; i < max; i++) {
      if(diamondInfoList[i] == null) {
        continue;
      }
      //baseと同じに生成してパラメーターを変えて作ります
      diamondShopItem = Instantiate<DiamondShopItem>(diamondShopItemBase);
      diamondShopItem.transform.parent = diamondShopItemBase.transform.parent;
      diamondShopItem.transform.localScale = diamondShopItemBase.transform.localScale;
      diamondShopItem.transform.localEulerAngles = diamondShopItemBase.transform.localEulerAngles;
      pos = diamondShopItemBase.transform.localPosition;
      // Packs are spaced -90 apart from the base: with base y = 0, five packs sit at 0, -90, -180,
      // -270 and -360.
      pos.y += DistanceY * i;
      diamondShopItem.transform.localPosition = pos;
      lp = pos;
      // productId must exactly match a BillingProductId member name. Enum.Parse below throws
      // otherwise, and the remaining packs are not created.
      diamondShopItem.name = "DiamondShopItem_" + (i + 1);
      //Android
      diamondShopItem.billingControllerCustom.BillingProductId = (BillingProductId)System.Enum.Parse(typeof(BillingProductId), diamondInfoList[i].productId);
      //IOS
      diamondShopItem.buyButtonController.productIdentifier = diamondInfoList[i].productId;
      diamondShopItem.index = diamondInfoList[i].index;
      //diamond_1
      diamondShopItem.itemSprite.spriteName = diamondInfoList[i].itemSpriteName;
      diamondShopItem.saleSprite.gameObject.SetActive(diamondInfoList[i].saleFlag);
      //20
      diamondShopItem.addNumLabel.text = "x" + diamondInfoList[i].num;
      //240
      diamondShopItem.velueLabel.text = (Global.country == "JP") ? "￥" + diamondInfoList[i].valueJP : "＄" + diamondInfoList[i].valueEN;
      diamondShopItem.descriptionLabel.text = Global.country == "JP" ? diamondInfoList[i].descriptionJP : diamondInfoList[i].descriptionEN;
      // The description label is hidden when the text for the current country is empty, as with
      // the three smallest default packs.
      diamondShopItem.descriptionLabel.gameObject.SetActive(!string.IsNullOrEmpty(diamondShopItem.descriptionLabel.text));
      // The bonus badge and the shifted count label appear only while the first-play timer runs.
      // bonusNum is shown only in that case.
      if(SaveData.instance.data.firstPlayTimer > 0) {
        diamondShopItem.bonusObj.SetActive(true);
        diamondShopItem.addNumLabel.transform.localPosition = new Vector3(-111f, diamondShopItem.addNumLabel.transform.localPosition.y, diamondShopItem.addNumLabel.transform.localPosition.z);
        diamondShopItem.bonusLabel.text = diamondInfoList[i].bonusNum.ToString();
      }
    }

    diamondShopItemBase.gameObject.SetActive(false);

    // Without RewardTopFlag, the reward row goes one slot below the last pack, for example at -450
    // after packs ending at -360. If the list is empty, lp stays zero and the row sits at -90.
    if(!RewardTopFlag) {
      rewardObject.transform.localPosition = lp + Vector3.up * DistanceY;
    }
  }

  public static void LoadProductInfo(){
    // This runs only once per process. UnityAdsStart is set back to true here, so the Start type
    // allows one ad per launch.
    if(firstLoad){
      InitFlag();
      //unityAdsを起動時のみ表示に設定
      UnityAdsStart = true;
      firstLoad = false;
    }
    // Buttons get the stored prices before the request, so they show the last server values even
    // if the request fails. The success handler updates them again for each id it receives.
    BuyDiamondButton.UpdatePrice(BuyDiamondButton.ItemType.LifeUp, HeartPrice, HeartPriceTypeDiamond);
    BuyDiamondButton.UpdatePrice(BuyDiamondButton.ItemType.HammerOne, HammerPrice, HammerPriceTypeDiamond);
    BuyDiamondButton.UpdatePrice(BuyDiamondButton.ItemType.Shuffle, ShufflePrice, ShufflePriceTypeDiamond);
    BuyDiamondButton.UpdatePrice(BuyDiamondButton.ItemType.StagePlayUnlock, StageUnlockDiamondNum, true);
    BuyDiamondButton.UpdatePrice(BuyDiamondButton.ItemType.DressCapacity, DressCapacityPrice, DressCapacityPriceTypeDiamond);

    JsonOperation jsonOp = JsonManager.Create("https://lb1.shop-api.example/ForestLife_2Web/rest/user/loadProductInfo",
                                              SuccessLoadProductInfo,
                                              FailureLoadProductInfo,
                                              null,
                                              "device_id", Global.deviceId);
    jsonOp.Start();
  }

  /// <summary>
  /// These are the defaults for every in-memory flag that the server can turn on. AdUserNo is also
  /// cleared here although it is stored in PlayerPrefs.
  /// </summary>
  private static void InitFlag() {
    RewardDispFlag = false;
    RewardTopFlag = false;
    ItemPackFlag = false;
    InitTapjoyAndCAReward();
    EventButtonActive = false;
    WeeklyEventButtonActive = false;
    RaceButtonActive = false;
    DifficultStageButtonActive = false;
    DifficultStageFree = false;
    VisitButtonActive = false;
    RouletteTwitterFlag = false;
    AdUserNo = -1;
    ResultSocialFlag = false;
    ResultSocialURL = string.Empty;
    ResultSocialURLiOS = string.Empty;
    unityAdsType = UnityAdsType.None;
    UnityAdsDailyDispNum = 1;
    // This must match the field initializer so that a response without id 118 behaves like a fresh
    // start.
    UnityAdsHeartMaxNum = 5;
    FacebookFlag = false;
    ResultFooterAdPercentage = 0;
    ResultFooterNormalPercentage = 0;
    ResultFooterAdNum = 0;
    ResultFooterNormalNum = 0;
    ResultHeaderPercentage = 0;
    ResultHeaderNum = 0;
    ContactManager.ContactFlag = false;
    RecoveryStaminaNum = RecoveryStaminaDefaultNum;
    RecoveryStaminaFlag = true;
    StrokeCoinFlag = true;
    FirstDefaultSceneFlag = false;
    GachaButtonFlag = true;
    InviteButtonFlag = false;
  }

  //パーシェンテージ振り分け用
  public static int AdColonyParcent = 0;
  public static int AppLovinParcent = 0;
  public static int UnityAdsParcent = 0;

  //広告動画の無料回復上限数
  public static int UnityAdsHeartMaxNum = 5;

  public static bool FacebookFlag = false;

  private static void SuccessLoadProductInfo(JsonOperation jo) {
    // This resets only the in-memory flags, so any id missing from this response falls back to its
    // default. PlayerPrefs-backed values keep their last server value, except AdUserNo, which
    // InitFlag also clears.
    InitFlag();

    ProductInfo productInfo = jo.GetJson<ProductInfo>();
    if(productInfo == null) {
      return;
    }

    #region Diamond_Flag
    //ダイヤモンドセール中フラグ
    SaleFlag = false;
    if(productInfo.productList != null && productInfo.productList.Count > 0) {
      // The list is replaced only when the server sends at least one product. A null or empty
      // productList keeps the current packs, which are the built-in defaults on the first load.
      diamondInfoList.Clear();
      // Each entry's name must hold the bonus count as an integer string. int.Parse throws
      // otherwise, which ends this handler before the coin and others lists are read.
      for(int i=0,max = productInfo.productList.Count;i < max;i++){
        if(productInfo.productList[i] == null) {
          continue;
        }
        //diamond_info作成
        diamondInfoList.Add(new DiamondInfo(
          productInfo.productList[i].productId,
          productInfo.productList[i].priceJp, productInfo.productList[i].price, productInfo.productList[i].volume,
          productInfo.productList[i].descriptionJp, productInfo.productList[i].description,
          productInfo.productList[i].spriteName,
          i,
          "BuySuccessDiamond",
          (productInfo.productList[i].deleteFlg == 2),
          int.Parse(productInfo.productList[i].name)
        ));
        if(productInfo.productList[i].deleteFlg == 2){
          SaleFlag = true;
        }
      }
    }
    #endregion

    #region Coin_Flag
    //コインセール中フラグ
    CoinSaleFlag = false;
    // Same rule as the diamond list: a null or empty coinList leaves CoinShop.coinInfoList
    // unchanged.
    if(productInfo.coinList != null && productInfo.coinList.Count > 0){
      CoinShop.coinInfoList.Clear();
      for(int i = 0, max = productInfo.coinList.Count; i < max; i++) {
        if(productInfo.coinList[i] == null) {
          continue;
        }
        CoinShop.coinInfoList.Add(new DiamondInfo(
          productInfo.coinList[i].productId,
          productInfo.coinList[i].priceJp, productInfo.coinList[i].price, productInfo.coinList[i].volume,
          productInfo.coinList[i].descriptionJp, productInfo.coinList[i].description,
          productInfo.coinList[i].spriteName,
          i,
          "",
          (productInfo.coinList[i].deleteFlg == 2),
          0
        ));
        if(productInfo.coinList[i].deleteFlg == 2){
          CoinSaleFlag = true;
        }
      }
    }
    #endregion

    #region Others_Flag
    if(productInfo.othersList != null && productInfo.othersList.Count > 0) {
      for(int i = 0, max = productInfo.othersList.Count; i < max; i++) {
        if(productInfo.othersList[i] == null) {
          continue;
        }
        // othersList uses one generic record per feature. The id selects what volume, priceJp,
        // price, descriptionJp, description, spriteName and deleteFlg mean, so every branch reads
        // them differently.
        if(productInfo.othersList[i].id == 101) {
          //報酬画面ダイアログのフラグ
          RewardDispFlag = true;
          //報酬画面ダイアログの表示優先順位
          RewardTopFlag = productInfo.othersList[i].volume != 0;
        } else if(productInfo.othersList[i].id == 102) {
          //ダイヤショップのリワード
          //バナー表示とパーセンテージ
          TapjoyAndCARewardList[(int)TapjoyPlace.DiamondShop].show = true;
          TapjoyAndCARewardList[(int)TapjoyPlace.DiamondShop].caRewardPercentage = productInfo.othersList[i].volume;
        } else if(productInfo.othersList[i].id == 103) {
          //体力がないダイアログ・保有アイテムがないダイアログ
          //バナー表示とパーセンテージ
          TapjoyAndCARewardList[(int)TapjoyPlace.NoLife].show = true;
          TapjoyAndCARewardList[(int)TapjoyPlace.NoLife].caRewardPercentage = productInfo.othersList[i].volume;
        } else if(productInfo.othersList[i].id == 104) {
          //ステージセレクト画面（バッジ付）
          //バナー表示とパーセンテージ
          TapjoyAndCARewardList[(int)TapjoyPlace.StageSelect].show = true;
          TapjoyAndCARewardList[(int)TapjoyPlace.StageSelect].caRewardPercentage = productInfo.othersList[i].volume;
        } else if(productInfo.othersList[i].id == 105) {
          //反映画面（コーディネイト画面）
          //バナー表示とパーセンテージ
          TapjoyAndCARewardList[(int)TapjoyPlace.FurnitureShop].show = true;
          TapjoyAndCARewardList[(int)TapjoyPlace.FurnitureShop].caRewardPercentage = productInfo.othersList[i].volume;
        } else if(productInfo.othersList[i].id == 106) {
          //ショップ画面
          //バナー表示とパーセンテージ
          TapjoyAndCARewardList[(int)TapjoyPlace.NormalShop].show = true;
          TapjoyAndCARewardList[(int)TapjoyPlace.NormalShop].caRewardPercentage = productInfo.othersList[i].volume;
        } else if(productInfo.othersList[i].id == 107) {
          //スターターパック処理--JP
          ItemPackPriceJp = productInfo.othersList[i].priceJp;
          //スターターパック処理--EN
          ItemPackPriceEn = productInfo.othersList[i].price;
          //スターターパック処理--JP
          ItemPackDesJp = productInfo.othersList[i].descriptionJp;
          //スターターパック処理--EN
          ItemPackDesEn = productInfo.othersList[i].description;
          //スターターパック処理
          ItemPackNum = productInfo.othersList[i].volume;
        } else if(productInfo.othersList[i].id == 108) {
          // InitFlag reset AdUserNo to -1. This check therefore sees either an id 113 entry that
          // came earlier in the same list, or -1. The result depends on the order of entries in
          // the list.
          if(AdUserCheck) {
            continue;
          }
          //AdFlagのステージ
          AdDispStage = productInfo.othersList[i].volume;
        } else if(productInfo.othersList[i].id == 109) {
          //ゲーム内でのイベントフラグ
          EventButtonActive = true;
        } else if(productInfo.othersList[i].id == 110) {
          //ゲーム内での週間イベントフラグ
          WeeklyEventButtonActive = true;
        } else if(productInfo.othersList[i].id == 111) {
          //ゲーム内での高難度ステージボタン表示フラグ
          DifficultStageButtonActive = true;
          //ゲーム内での高難度ステージ無料フラグ
          DifficultStageFree = productInfo.othersList[i].volume != 0;
        } else if(productInfo.othersList[i].id == 112) {
          // Entries whose volume is above 120 are skipped, which leaves VisitButtonActive false. A
          // volume of 0 always enables the button.
          if(productInfo.othersList[i].volume != 0 &&
            productInfo.othersList[i].volume > 120) {
            continue;
          }
          //visitボタンが出てくるか
          VisitButtonActive = true;
        } else if(productInfo.othersList[i].id == 113) {
          //AdFlagのユーザ（ユーザNoで判断）
          AdUserNo = productInfo.othersList[i].priceJp;
          // AdUserNo has just been set from this entry's priceJp, so the stage from volume applies
          // only when the saved adUser equals it. It then overrides any value written by an
          // earlier id 108 entry.
          if(AdUserCheck) {
            AdDispStage = productInfo.othersList[i].volume;
          }
        } else if(productInfo.othersList[i].id == 114) {
          ResultFooterNormalPercentage = productInfo.othersList[i].volume;
          ResultFooterNormalNum = productInfo.othersList[i].priceJp;
        } else if(productInfo.othersList[i].id == 115) {
          ResultFooterAdPercentage = productInfo.othersList[i].volume;
          ResultFooterAdNum = productInfo.othersList[i].priceJp;
        } else if(productInfo.othersList[i].id == 116) {
          RouletteTwitterFlag = productInfo.othersList[i].volume != 0;
        } else if(productInfo.othersList[i].id == 117) {
          if(productInfo.othersList[i].volume != 0) {
            ResultSocialFlag = true;
          }
          // This is always overwritten, even when volume is 0 and ResultSocialFlag stays false.
          ResultSocialURL = productInfo.othersList[i].descriptionJp;
          if(!string.IsNullOrEmpty(productInfo.othersList[i].productId)) {
            string[] val = productInfo.othersList[i].productId.Split('_');
            if(val != null && val.Length > 0) {
              // The iOS link is the text before the first '_' in productId, so "abc_def" stores
              // "abc". An empty productId keeps the empty string set by InitFlag.
              ResultSocialURLiOS = val[0];
            }
          }
        } else if(productInfo.othersList[i].id == 118) {
          // Only 0 to 3 are accepted; Max and anything outside that range keep the None set by
          // InitFlag. The daily count changes only for a positive priceJp, and the heart cap
          // changes only for an integer descriptionJp.
          if(productInfo.othersList[i].volume >= 0 &&
            productInfo.othersList[i].volume < (int)(UnityAdsType.Max)) {
            unityAdsType = (UnityAdsType)productInfo.othersList[i].volume;
          }
          if(productInfo.othersList[i].priceJp > 0) {
            UnityAdsDailyDispNum = productInfo.othersList[i].priceJp;
          }
          if(!string.IsNullOrEmpty(productInfo.othersList[i].descriptionJp)) {
            int val = 0;
            if(int.TryParse(productInfo.othersList[i].descriptionJp, out val)) {
              UnityAdsHeartMaxNum = val;
            }
          }
        } else if(productInfo.othersList[i].id == 119) {
          //facebookを実装しているか【連続ログインボーナスの処理の為】
          if(productInfo.othersList[i].volume != 0 &&
            productInfo.othersList[i].volume > 120) {
            continue;
          }
          // The continue above skips this when volume is above 120. A volume of 0 always sets
          // FacebookFlag.
          FacebookFlag = true;
        } else if(productInfo.othersList[i].id == 120) {
          TapjoyAndCARewardList[(int)TapjoyPlace.CoinShop].show = true;
          TapjoyAndCARewardList[(int)TapjoyPlace.CoinShop].caRewardPercentage = productInfo.othersList[i].volume;
        } else if(productInfo.othersList[i].id == 121) {
          ResultHeaderPercentage = productInfo.othersList[i].volume;
          ResultHeaderNum = productInfo.othersList[i].priceJp;
        } else if(productInfo.othersList[i].id == 122) {
          //お問い合わせ先の確保
          ContactManager.ContactFlag = true;
          ContactManager.MAIL_ADRESS = productInfo.othersList[i].descriptionJp;
        } else if(productInfo.othersList[i].id == 123) {
          if(SaveData.instance != null && SaveData.instance.data != null) {
            SaveData.instance.data.staminaTime = productInfo.othersList[i].priceJp;
          }
        } else if(productInfo.othersList[i].id == 124) {
          if(SaveData.instance != null && SaveData.instance.data != null) {
            RecoveryStaminaNum = productInfo.othersList[i].priceJp;
            RecoveryStaminaFlag = true;
          }
        } else if(productInfo.othersList[i].id == 125) {
          StrokeCoinFlag = productInfo.othersList[i].volume != 0;
        } else if(productInfo.othersList[i].id == 126) {
          FirstDefaultSceneFlag = true;
        } else if(productInfo.othersList[i].id == 127) {
          UnityAdsParcent = productInfo.othersList[i].volume;
          ChartboostParcent = productInfo.othersList[i].priceJp;
        } else if(productInfo.othersList[i].id == 128) {
          AdColonyParcent = productInfo.othersList[i].volume;
        } else if(productInfo.othersList[i].id == 129) {
          AppLovinParcent = productInfo.othersList[i].volume;
        } else if(productInfo.othersList[i].id == 130) {
          GachaButtonFlag = true;
        } else if(productInfo.othersList[i].id == 131) {
          InviteButtonFlag = true;
        } else if(productInfo.othersList[i].id == 132) {
          // The country picks which field drives the banner. JP reads volume, TW reads priceJp,
          // and every other country parses price. In all cases 0 means show. If price is empty or
          // not an integer, the stored setting is left as is.
          if(Global.country.ToLower() == "jp") {
            BannerDisp = productInfo.othersList[i].volume == 0;
          } else if(Global.country.ToLower() == "tw") {
            BannerDisp = productInfo.othersList[i].priceJp == 0;
          } else if(!string.IsNullOrEmpty(productInfo.othersList[i].price)) {
            int val = -1;
            if(int.TryParse(productInfo.othersList[i].price, out val)) {
              BannerDisp = val == 0;
            }
          }
        } else if(productInfo.othersList[i].id == 133) {
          StageUnlockDiamondNum = productInfo.othersList[i].volume;
          StageUnlockDiamond = productInfo.othersList[i].priceJp == 0;
          StageUnlockSale = productInfo.othersList[i].deleteFlg == 2;
          BuyDiamondButton.UpdatePrice(BuyDiamondButton.ItemType.StagePlayUnlock, StageUnlockDiamondNum, true);
        } else if(productInfo.othersList[i].id == 134) {
          FreeStagePrice = productInfo.othersList[i].volume;
          FreeStageTime = productInfo.othersList[i].priceJp;
          if(!string.IsNullOrEmpty(productInfo.othersList[i].price)) {
            int val = 0;
            if(int.TryParse(productInfo.othersList[i].price, out val)) {
              FreeStagePriceTypeDiamond = val == 0;
            }
          }
          if(!string.IsNullOrEmpty(productInfo.othersList[i].descriptionJp)) {
            int val = 0;
            if(int.TryParse(productInfo.othersList[i].descriptionJp, out val)) {
              FreeStage = val == 0;
            }
          }
        } else if(productInfo.othersList[i].id == 135) {
          FreeStrokePrice = productInfo.othersList[i].volume;
          FreeStrokeTime = productInfo.othersList[i].priceJp;
          if(!string.IsNullOrEmpty(productInfo.othersList[i].price)) {
            int val = 0;
            if(int.TryParse(productInfo.othersList[i].price, out val)) {
              FreeStrokePriceTypeDiamond = val == 0;
            }
          }
          if(!string.IsNullOrEmpty(productInfo.othersList[i].descriptionJp)) {
            int val = 0;
            if(int.TryParse(productInfo.othersList[i].descriptionJp, out val)) {
              FreeStroke = val == 0;
            }
          }
        } else if(productInfo.othersList[i].id == 136) {
          // descriptionJp is stored unchecked. An empty string makes SetMixTime build an empty
          // list, and GetMixTime then returns 0 and 0 for every index.
          MixTime = productInfo.othersList[i].descriptionJp;
          MixTimeUse = productInfo.othersList[i].priceJp == 0;
          if(!string.IsNullOrEmpty(productInfo.othersList[i].price)) {
            float val = 0;
            if(float.TryParse(productInfo.othersList[i].price, out val)) {
              MixTimeMagni = val;
            }
          }
        } else if(productInfo.othersList[i].id == 137) {
          DressUpUnlockLevel = productInfo.othersList[i].volume;
        } else if(productInfo.othersList[i].id == 138) {
          DressCapacityPrice = productInfo.othersList[i].volume;
          DressCapacityPriceTypeDiamond = productInfo.othersList[i].priceJp == 0;
          BuyDiamondButton.UpdatePrice(BuyDiamondButton.ItemType.DressCapacity, DressCapacityPrice, DressCapacityPriceTypeDiamond);
        } else if(productInfo.othersList[i].id == 139) {
          StaminaPlusSec = productInfo.othersList[i].volume;
        } else if(productInfo.othersList[i].id == 140) {
          // Stored unchecked. SetLoginBonusList drops entries that do not have four non-empty
          // fields.
          LoginBonusItemString = productInfo.othersList[i].descriptionJp;
        } else if(productInfo.othersList[i].id == 141) {
          if(!string.IsNullOrEmpty(productInfo.othersList[i].spriteName)) {
            int val = 0;
            if(int.TryParse(productInfo.othersList[i].spriteName, out val)) {
              FeelingRandomTime = val;
            }
          }
          // FeelingRandomTime changes only when spriteName parses, but FeelingTime and DiseaseTime
          // are written every time. A missing field arrives as 0.
          FeelingTime = productInfo.othersList[i].volume;
          DiseaseTime = productInfo.othersList[i].priceJp;
          // The expected format is "exp_coin", as in the default "1_1". FeelingExpAndCoin parses
          // it on every read.
          FeelingExpAndCoinString = productInfo.othersList[i].price;
          if(!string.IsNullOrEmpty(productInfo.othersList[i].descriptionJp)) {
            int val = 0;
            if(int.TryParse(productInfo.othersList[i].descriptionJp, out val)) {
              MedicinePrice = val;
            }
          }
          if(!string.IsNullOrEmpty(productInfo.othersList[i].description)) {
            int val = 0;
            if(int.TryParse(productInfo.othersList[i].description, out val)) {
              MedicinePriceTypeDiamond = val == 0;
            }
          }
        } else if(productInfo.othersList[i].id == 142) {
          //バナー表示と
          //５分広場日間のプレイ可能回数
          //七色のリボン獲得ポイント
          //キラキラの万年筆獲得ポイント
          //ハイブラの万年筆獲得ポイント
          RaceButtonActive = 120 >= productInfo.othersList[i].priceJp;
          // RaceButtonActive, set just above, is true when priceJp is at most 120. Zero and
          // negative values also show the banner.
          RaceDaily = productInfo.othersList[i].volume;
          RacePointEasy = productInfo.othersList[i].price;
          RacePointNormal = productInfo.othersList[i].descriptionJp;
          RacePointHard = productInfo.othersList[i].description;
        } else if(productInfo.othersList[i].id == 143) {
          HeartPrice = productInfo.othersList[i].volume;
          HeartPriceTypeDiamond = productInfo.othersList[i].priceJp == 0;
          HeartSale = productInfo.othersList[i].deleteFlg == 2;
          BuyDiamondButton.UpdatePrice(BuyDiamondButton.ItemType.LifeUp, HeartPrice, HeartPriceTypeDiamond);
        } else if(productInfo.othersList[i].id == 144) {
          HammerPrice = productInfo.othersList[i].volume;
          HammerPriceTypeDiamond = productInfo.othersList[i].priceJp == 0;
          HammerSale = productInfo.othersList[i].deleteFlg == 2;
          BuyDiamondButton.UpdatePrice(BuyDiamondButton.ItemType.HammerOne, HammerPrice, HammerPriceTypeDiamond);
        } else if(productInfo.othersList[i].id == 145) {
          ShufflePrice = productInfo.othersList[i].volume;
          ShufflePriceTypeDiamond = productInfo.othersList[i].priceJp == 0;
          ShuffleSale = productInfo.othersList[i].deleteFlg == 2;
          BuyDiamondButton.UpdatePrice(BuyDiamondButton.ItemType.Shuffle, ShufflePrice, ShufflePriceTypeDiamond);
        } else if(productInfo.othersList[i].id == 146) {
           CreatesStageAddHaertNum = productInfo.othersList[i].priceJp;
        } else if(productInfo.othersList[i].id == 147) {
           // 【３６０度ガチャ】３６０度ガチャでステージ間が解放できるアイテムの処理　ここから
           // ステージ解放アイテムの価格変更
           Heart_2Price = productInfo.othersList[i].volume;
           // 価格タイプの判定
           Heart_2PriceTypeDiamond = productInfo.othersList[i].priceJp == 0;
           // コイン付与枚数
           CreateStageGetCoin = int.Parse(productInfo.othersList[i].price);
           // ステージ解放アイテムセール中のフラグをオンオフ
           Heart_2Sale = (productInfo.othersList[i].deleteFlg == 2);
           // ステージ操作の所持最大数
           Heart_2Max = int.Parse(productInfo.othersList[i].descriptionJp);
           // ステージ操作機能の回復時間
           Heart_2Recover = int.Parse(productInfo.othersList[i].description);
           // ステージ操作画面でボタンを表示するかどうか
           StageSelectionButton = (int.Parse(productInfo.othersList[i].spriteName) == 1);
           // This line is reached only if price, descriptionJp, description and spriteName all
           // parsed as ints above. Any of them failing throws, and every later entry in othersList
           // is skipped.
           BuyDiamondButton.UpdatePrice(BuyDiamondButton.ItemType.LifeUp_2, Heart_2Price, Heart_2PriceTypeDiamond);
           // 【３６０度ガチャ】３６０度ガチャでステージ間が解放できるアイテムの処理　ここまで
        } else if(productInfo.othersList[i].id == 148) {
           // 【連続ログインボーナス時間調整】連続ログインボーナスで連続ログインボーナスを取得する処理　ここから
           ClerConditionis24hour = productInfo.othersList[i].volume;
           // Both setters write only when their key is absent. The first value ever received stays
           // on the device, and later server values are ignored.
           ClerBonus24hour = productInfo.othersList[i].priceJp;
           // 【連続ログインボーナス時間調整】連続ログインボーナスで連続ログインボーナスを取得する処理　ここまで
        } else if(productInfo.othersList[i].id == 149) {
          //カリカリガシャの特典追加
          FirstSaleFlag = productInfo.othersList[i].volume == 1;
          FirstSaleTimer = productInfo.othersList[i].priceJp;
          // descriptionJp must parse as an int. int.Parse throws otherwise, after FirstSaleFlag
          // and FirstSaleTimer have already been stored.
          FirstSaleStage = int.Parse(productInfo.othersList[i].descriptionJp);
        }
      }
    }
    #endregion
  }

  /// <summary>
  /// On failure nothing is changed: flags keep their earlier in-memory values and the stored
  /// settings keep their last server values.
  /// </summary>
  private static void FailureLoadProductInfo(JsonOperation jo) {
  }

  //ボタンで必要情報取得時のメソッド。productIdで判別して必要な情報のみ取得します。
  public static DiamondInfo GetDiamondInfo(string productId) {
    // The first pack with a matching productId wins, and null entries are skipped.
    for (int i = 0, max = diamondInfoList.Count; i < max; i++) {
      if(diamondInfoList[i] == null) {
        continue;
      }
      if(diamondInfoList[i].productId == productId) {
        return diamondInfoList[i];
      }
    }
    return null;
  }

  //Androidに必要なメソッド
  public static int GetPriceNum(string productId) {
    // An unknown productId yields 0 instead of throwing.
    DiamondInfo info = GetDiamondInfo(productId);
    if(info == null) {
      return 0;
    }
    return info.valueJP;
  }

  /// <summary>
  /// The output is 0 whenever this returns false, whether the string is null, empty or not an
  /// integer.
  /// </summary>
  private static bool TryPerceInt(string str, out int @int) {
    @int = 0;
    if(!string.IsNullOrEmpty(str)) {
      if(int.TryParse(str, out @int)) {
        return true;
      }
    }
    return false;
  }

  void Update(){
    // Hours, minutes and seconds all come from whole seconds: 3725 gives "01:02:05". Once the
    // timer reaches 0, the pack is hidden on every frame.
    if(SaveData.instance.data.StarterTimer > 0) {

      if(itemPackTimer != null) {

      // The starter pack timer is read as a count of seconds.
      int hh = (int)(SaveData.instance.data.StarterTimer / 60 / 60) % 60;
      int mm = (int)(SaveData.instance.data.StarterTimer / 60) % 60;
      int ss = (int)(SaveData.instance.data.StarterTimer) % 60;

      //各秒数の10以下判定用処理
      string hour = hh.ToString("00");
      string minute = mm.ToString("00");
      string second = ss.ToString("00");
      string _timer = hour + ":" + minute + ":" + second;
      itemPackTimer.text = _timer;
      }
    } else {
      //時間が０になったら終了
      itemPack.gameObject.SetActive(false);
    }
  }

  private static List<MagniTime> magniTimeList = new List<MagniTime>();
  public class MagniTime {
    public int time;
    public int magni;
    public MagniTime(int time, int magni) {
      this.time = time;
      this.magni = magni;
    }
  }

  /// <summary>
  /// The list is rebuilt from PlayerPrefs on every call. An index out of range, including
  /// negatives, returns 0 and 0.
  /// </summary>
  public static void GetMixTime(int index, out int time, out int magni) {
    time = 0;
    magni = 0;
    SetMixTime();
    if(magniTimeList != null && magniTimeList.Count > index && index >= 0) {
      time = magniTimeList[index].time;
      magni = magniTimeList[index].magni;
    }
  }

  public static void SetMixTime() {
    // The format is "time_magni" pairs joined by '&'. The default gives index 0 as time 8, magni
    // 100 and index 3 as time 1, magni 10.
    string[] val = MixTime.Split('&');
    string[] work = null;
    bool success = false;
    int time = 0, magni = 0;
    magniTimeList.Clear();
    if(val != null) {
      for(int i = 0, max = val.Length; i < max; i++) {
        if(string.IsNullOrEmpty(val[i])) {
          continue;
        }
        work = val[i].Split('_');
        success = false;
        if(work != null && work.Length >= 2
          && !string.IsNullOrEmpty(work[0])
          && !string.IsNullOrEmpty(work[1])) {
          success = TryPerceInt(work[0], out time);
          success &= TryPerceInt(work[1], out magni);
          if(success) {
            magniTimeList.Add(new MagniTime(time, magni));
          }
        }
      }
    }
  }

  //Json取得
  [System.Serializable]
  public class ProductInfo{

    [System.Serializable]
    public class ProductData{
      public int id;
      public string productId;
      public string name;
      public string spriteName;
      public int volume;
      public int priceJp;
      public string price;
      public string descriptionJp;
      public string description;
      public int deleteFlg;
      public int categoryId;
    }

    public List<ProductData> productList;
    public List<ProductData> othersList;
    public List<ProductData> coinList;
  }

  //TapjoyおよびCA報酬監理クラス
  public class TapjoyAndCAReward {
    public bool show;
    public int caRewardPercentage = 100;
    public TapjoyPlace tapjoyPlace;
    public TapjoyAndCAReward(bool show, int caRewardPercentage, TapjoyPlace tapjoyPlace) {
      this.show = show;
      this.caRewardPercentage = caRewardPercentage;
      this.tapjoyPlace = tapjoyPlace;
    }
  }

  /// <summary>
  /// Values match the indices of TapjoyAndCARewardList; insert new places only at the end.
  /// </summary>
  public enum TapjoyPlace {
    DiamondShop = 0,
    NoLife,
    StageSelect,
    FurnitureShop,
    NormalShop,
    CoinShop,
  }
}
