/*
 * Shows the end-of-stage result. Open activates the window and filter and starts fading in the
 * logo. Once the logo is fully opaque, the score label is filled and the message window opens.
 * InitOpenAnimation hides everything and resets the fade.
 */
using UnityEngine;

public class ResultWindow : MonoBehaviour {
	public Score score;
	public UILabel scoreLabel;
	public UISprite resultLogo;
	public UISprite resultChara;
	public bool resultLogoFade = false;
	public bool rankingSendFlag = false;

	public MessageWindow window;
	public GameObject Filter;
    
    public TouchMessage retryButton;
    public UISprite retryLogo;

	void Awake () {
		InitOpenAnimation();
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		UpdateOpenAnimation();
	}
	
	public void InitOpenAnimation () {
		if ( gameObject.activeSelf == true ) {
			gameObject.SetActive( false );
			Filter.gameObject.SetActive( false );
		}
		
		resultLogo.alpha = 0f;
		resultLogoFade = false;
		
		window.Init();
	}
	
	private void UpdateOpenAnimation () {
		if ( resultLogoFade == false ) {return;}
		
		// Alpha grows by Time.deltaTime, so the fade takes about one second of scaled time, which
		// is why Open sets timeScale to 1.
		resultLogo.alpha += Time.deltaTime;
		
		if ( resultLogo.color.a >= 1f ) {
			resultLogoFade = false;
			
			ResultFadeFinish();
		}
	}
	
	public void Open () {
		//アクティブにする
		if ( resultLogoFade == true ) {
			return;
		}
		
		resultLogoFade = true;
		
		if ( gameObject.activeSelf == false ) {
			gameObject.SetActive( true );
		}
		if ( Filter.gameObject.activeSelf == false ) {
			Filter.gameObject.SetActive( true );
		}
		Time.timeScale = 1f;
	}
	
	void ResultFadeFinish () {
		//スコアの表示
		if ( scoreLabel != null ) {
			scoreLabel.text = score.currentValue.ToString();
		}
		
		//ウィンドウを開く
		window.Open();
	}
}
