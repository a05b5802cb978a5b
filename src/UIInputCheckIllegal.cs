/*
 * Strips the characters '&' and '_' from text, either from the currently active NGUI UIInput or
 * from any string passed by reference.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// UIInput内の非許可文字をチェックする。
/// </summary>
public class UIInputCheckIllegal : MonoBehaviour {
	public UIInputCheckIllegal() {
	}
	/// <summary>
	/// UIInput.currentに対して非許容文字のデリートを行います。
	/// </summary>
	public void CheckIllegal() {
		var text = UIInput.current.value;
		CheckIllegalReflect(ref text);
		UIInput.current.value = text;
	}

	/// <summary>
	/// 非許容文字をデリート
	/// </summary>
	public static string CheckIllegalReflect(ref string text) {
		// Null or empty returns an empty string but leaves the ref argument unchanged, so a null
		// stays null.
		if(string.IsNullOrEmpty(text)) {
			return string.Empty;
		}
		var dest = string.Empty;
		bool isIllegal = false;
		for(int i = 0, max = text.Length;i < max;i++) {
			isIllegal = false;
			for(int num = 0, count = IllegalList.Count;num < count;num++) {
				if(text[i] == IllegalList[num]) { isIllegal = true; break; }
			}
			// For example "a_b&c" becomes "abc"; the result is written back to text and also
			// returned.
			if(!isIllegal) { dest += text[i]; }
		}
		text = dest;
		return text;
	}
	/// <summary>
	/// 非許容文字
	/// </summary>
	static readonly List<char> IllegalList = new List<char> { '&', '_' };
}
