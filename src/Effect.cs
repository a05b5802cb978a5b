using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Effect : MonoBehaviour {
	[System.Serializable]
	public class EffectLevel {
		public int combo;
		public string spriteName;
	};
	public List<EffectLevel> effectLevel;
	
	public UISprite sprite;
	public TweenColor color;
	
	public const float TIME = 0.30f;
	public const float DELAY = TIME;

	public void TweenEffect( int combo ) {		//エフェクトの適応
		if ( effectLevel == null ) {			//レベルの設定がない
			return;
		}
		// An empty list throws here, because only null is checked.
		if ( effectLevel[ 0 ].combo > combo ) {		//初期レベルのコンボ値に届いていない
			return;
		}
		if ( sprite == null ) {				//表示したいSPriteがない
			return;
		}

		// Each entry spans from its own combo up to the next entry's combo, so the list must be
		// sorted ascending. The last pair also catches every combo at or above the final entry,
		// which shows the final entry's sprite.
		for( int i = 0; i < effectLevel.Count - 1; i ++ ) {
			if ( effectLevel[ i ] == null || effectLevel[ i + 1 ] == null ) { continue; }
			if ( ( effectLevel[ i ].combo <= combo && combo < effectLevel[ i + 1 ].combo ) || ( i == ( effectLevel.Count - 2 ) && effectLevel[ i + 1 ].combo <= combo ) ) {
				if ( sprite != null ) {
					color.ResetToBeginning ();
					color.enabled = false;
					sprite.spriteName = effectLevel[ effectLevel[ i + 1 ].combo <= combo ? i + 1 : i ].spriteName;
					sprite.alpha = 1f;
					// Starts almost invisible so iTween can pop it to full size in TIME seconds; a
					// scale of exactly zero is avoided.
					gameObject.transform.localScale = Vector3.one * 0.0001f;
					Hashtable args = new Hashtable();
					args.Add("x", 1 );
					args.Add("y", 1 );
					args.Add("z", 1 );
					args.Add("time", TIME);
					args.Add("islocal", true );
					args.Add("oncomplete", "FinishScale");
					iTween.ScaleTo(gameObject, args);
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Called by name through iTween's "oncomplete", so renaming it silently stops the colour
	/// tween.
	/// </summary>
	private void FinishScale () {
		
		if ( color == null ) {
			return;
		}
		
		color.enabled = true;
	}
}
