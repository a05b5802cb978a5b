using System.IO;
using System.Collections;
using System;
using UnityEngine;
public class ScreenShotButton : MonoBehaviour {
	const string folderName = "animalsLife";
	const string ssName = "";
	const string extension = ".png";
	const string AndroidURL = "http://app.example/android";
	const string iOSURL = "";
	const string Line1Jp = "可愛いどうぶつがいっぱいだよ！";
	const string Line1En = "Cute animals's Life!";
	const string Line2Jp = "いっしょにあそぼう！！";
	const string Line2En = "Let's play together!";
	const string Line3Jp = "シリアルコード : ";
	const string Line3En = "Serial code : ";
	const string tag = "#forestlife_game";
	[SerializeField]
	private UITexture targetTexture;
	[SerializeField]
	private UIPanel frontPanel;
	[SerializeField]
	private MessageWindow screenShotWindow;
	[SerializeField]
	private ScreenShotShareButton screenShotShareButton;
	[SerializeField]
	private UILabel screenShotShareButtonLabel;
	bool click;
	const float PanelOffsetY = 10000;
	private string AbsoluteFolderPath {
		get {
			return Cross.Android.UserData.ExternalStorageDirectory + folderPath;
		}
	}
	// Where CaptureScreenshot writes the path that SaveScreenShot gives it.
	private string AbsolutePath {
		get {
			return Application.platform == RuntimePlatform.Android ? AbsoluteFolderPath + "/" + fileName : Application.persistentDataPath + "/" + fileName;
		}
	}
	string path = string.Empty;
	string fileName = string.Empty;
	string folderPath = string.Empty;
	void Start() {
		folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures) + "/" + folderName;
		textureHeight = targetTexture.height;
	}
	void OnClick() {
		if(click) { return; }
		click = true;
		SaveScreenShot();
	}
	public void SaveScreenShot() {
		if(targetTexture == null) { return; }
		//ファイル名を作る
		string dt = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
		fileName = ssName + dt + extension;
		path = string.Empty;
		switch(Application.platform) {
		case RuntimePlatform.IPhonePlayer:
			path = fileName;
			break;
		case RuntimePlatform.Android:
		{
			if(!Directory.Exists(AbsoluteFolderPath)) {
				try {
					Directory.CreateDirectory(AbsoluteFolderPath);
				}
				catch(Exception) {
					click = false;
					return;
				}
			}
			path = "../../../.." + folderPath + "/" + fileName;
		}
			break;
		default:
			path = Application.persistentDataPath + "/" + fileName;
			break;
		}
		if(string.IsNullOrEmpty(path)) { click = false; return; }
		//一度テクスチャーを表示を切る
		targetTexture.gameObject.SetActive(false);
		//ファイル削除
		try {
			if(File.Exists(AbsolutePath)) {
				File.Delete(AbsolutePath);
			}
		}
		catch(Exception) {
		}
		if(frontPanel != null) {
			frontPanel.transform.localPosition += Vector3.down * PanelOffsetY;
		}
		Application.CaptureScreenshot(path);
		Debug.Log("path:" + path);
		StartCoroutine(CaptureWait());
	}
	IEnumerator CaptureWait() {
		while(!File.Exists(AbsolutePath)) {
			yield return null;
		}
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		CaptureEnd();
	}
	void CaptureEnd() {
		if(frontPanel != null) {
			frontPanel.transform.localPosition += Vector3.up * PanelOffsetY;
		}
		//画像取得完了した!
		///ギャラリーに入れる
		#if UNITY_ANDROID && !UNITY_EDITOR
		ScanMedia(folderPath + "/" + fileName);
		#endif
		//自分のアプリ内で読み込む
		byte[] readBinary = File.ReadAllBytes(AbsolutePath);
		//画像を反映させる
		var texture = new Texture2D(0, 0, TextureFormat.RGB24, false);
		texture.Apply(true, true);
		texture.LoadImage(readBinary);
		readBinary = null;
		//TextureReleaseつかうと，画像が消えちゃうので
		TextureRelease();
		targetTexture.mainTexture = texture;
		targetTexture.MakePixelPerfect();
		if(targetTexture.width > targetTexture.height) {
			float height = textureHeight * targetTexture.height / targetTexture.width;
			targetTexture.SetDimensions((int)textureHeight, (int)height);
		}
		else {
			float width = textureHeight * targetTexture.width / targetTexture.height;
			targetTexture.SetDimensions((int)width, (int)textureHeight);
		}
		//テクスチャ表示
		targetTexture.gameObject.SetActive(true);
		//メッセージウィンドウ出す
		screenShotWindow.openFlag = true;
		//シェア用パスを登録
		screenShotShareButton.url = string.Empty;//URL致します
		screenShotShareButton.textureUrl = AbsolutePath;//画像ファイル名を登録
		screenShotWindow.text = !MainManager.Japanese(true) ? Line1En + "\n" + Line2En : Line1Jp + "\n" + Line2Jp;
		screenShotShareButton.text = !MainManager.Japanese(true) ? Line1En + "\n\n" + Line2En : Line1Jp + "\n\n" + Line2Jp;
		if(SaveData.instance != null && SaveData.instance.data != null && !string.IsNullOrEmpty(SaveData.instance.data.resisteredId)) {
			screenShotShareButton.text += !MainManager.Japanese(true) ? "\n\n" + Line3En : "\n\n" + Line3Jp; screenShotShareButton.text += SaveData.instance.data.resisteredId;
		}
		screenShotShareButton.text += "\n\nAndroid\n" + AndroidURL + (!string.IsNullOrEmpty(iOSURL) ? "\n\niOS\n" + iOSURL : string.Empty); screenShotShareButton.text += "\n\n" + tag;
		screenShotShareButtonLabel.text = !MainManager.Japanese(true) ? "SHARE" : "シェアする！";
		click = false;
	}
	void ScanMedia(string fileName) {
		using(AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity")) {
				using (AndroidJavaObject context = activity.Call<AndroidJavaObject>("getApplicationContext")) {
					using (AndroidJavaClass connection = new AndroidJavaClass("android.media.MediaScannerConnection"))
					using (AndroidJavaClass environment = new AndroidJavaClass("android.os.Environment"))
					using (AndroidJavaObject storageDirectory = environment.CallStatic<AndroidJavaObject>("getExternalStorageDirectory")) {
						string scanPath = storageDirectory.Call<string> ("toString") + fileName;
						Debug.Log("search path : " + scanPath);
						//メディアスキャン先も省略
						connection.CallStatic("scanFile",context, new String[]{scanPath},new string[]{"image/png"}, null);											
					}
				}
			}
		}
	}
	//テクスチャ解放
	void TextureRelease() {
		if(targetTexture.mainTexture != null) {
			GameObject.Destroy(targetTexture.mainTexture);
		}
	}
	void TextureZoom() {
		if(zoomAnim) { return; }
		zoomAnim = true;
		zoomFilter.SetActive(true);
		iTween.MoveTo(targetTexture.gameObject, iTween.Hash("y", !zoom ? 46f : 133f, "z", !zoom ? -200f : 0f, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuart, "oncompletetarget", gameObject, "oncomplete", !zoom ? "ZoomEnd" : "ZoomBackEnd"));
		iTween.ScaleTo(targetTexture.gameObject, iTween.Hash("scale", !zoom ? Vector3.one * 2 : Vector3.one, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuart));
		zoom = !zoom;
	}
	void ZoomEnd() {
		zoomAnim = false;
	}
	void ZoomBackEnd() {
		zoomAnim = false;
		zoomFilter.SetActive(false);
	}
	bool zoom;
	bool zoomAnim;
	[SerializeField]
	GameObject zoomFilter;
	float textureHeight;//textureの初期の大きさ
}
