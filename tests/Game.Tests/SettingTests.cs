/*
 * Drives the Setting component's toggles, language switch and volume sliders. It checks the saved
 * flags, the check sprites redrawn on the next frame, the audio that starts or stops, and the
 * values that come back after Restart and a fresh boot.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class SettingTests : HostTest {
	[Fact]
	public void EachToggleFlipsItsSavedFlagAndCheck() {
		Host.Boot();
		Setting setting = Player.Create<Setting>();
		Player.Frame();
		Assert.True(setting.SoundCheckSprite.gameObject.activeSelf);
		// Muting saves the flag and stops the music; a second toggle starts it again.
		setting.gameObject.SendMessage("ToggleMute");
		Assert.True(SaveData.instance.data.muteFlag);
		Assert.False(MainManager.instance.bgm.isPlaying);
		setting.gameObject.SendMessage("ToggleMute");
		Assert.True(MainManager.instance.bgm.isPlaying);

		// A sound plays first, so muting the effects has something to stop.
		MasterAudio.PlaySound("Wheel");
		setting.gameObject.SendMessage("ToggleMuteSE");
		Assert.True(SaveData.instance.data.muteSEFlag);
		Assert.False(MasterAudio.Playing);
		setting.gameObject.SendMessage("ToggleNotification");
		setting.gameObject.SendMessage("ToggleCageStartFlag");
		Player.Frame();
		// The frame redraws the checks: effects and notification off, and cage start on with stage
		// select start off. StageSelectStart then clears the cage start flag, so the two start
		// choices don't hold at once.
		Assert.False(setting.SECheckSprite.gameObject.activeSelf);
		Assert.False(setting.lifeNotificationCheckSprite.gameObject.activeSelf);
		Assert.True(setting.cageStartCheckSprite.gameObject.activeSelf);
		Assert.False(setting.stageSelectStartCheckSprite.gameObject.activeSelf);
		setting.gameObject.SendMessage("StageSelectStart");
		Assert.False(SaveData.instance.data.cageStartFlag);
	}

	[Fact]
	public void LanguageSwitchesTheKeyTheLabelsAndTheSpritesWithATwin() {
		Host.Boot();
		PlayerPrefs.SetInt(MainManager.settingLanguageKey, MainManager.languageEnglish);
		// A logo whose atlas also holds a "_jp" twin, so the language switch has a sprite to swap.
		UISprite logo = Player.Create<UISprite>(s => {
			s.spriteName = "tx_logo";
			s.atlas = s.gameObject.AddComponent<UIAtlas>();
			s.atlas.spriteNames = new List<string> { "tx_logo", "tx_logo_jp" };
		});
		Setting setting = Player.Create<Setting>();
		Player.Frame();
		// The notification label's sprite also follows the language, going from "tx_setting_3" to
		// "tx_setting_5" in Japanese.
		Assert.Equal("tx_setting_3", setting.lifeNotificationLabel.spriteName);
		setting.gameObject.SendMessage("SetJpLanguage");
		Assert.Equal(MainManager.languageJapanese, PlayerPrefs.GetInt(MainManager.settingLanguageKey));
		Assert.Equal("tx_setting_5", setting.lifeNotificationLabel.spriteName);
		Assert.Equal("tx_logo_jp", logo.spriteName);
		Assert.True(setting.LanguageJpCheckSprite.gameObject.activeSelf);
		setting.gameObject.SendMessage("SetEnLanguage");
		Assert.Equal("tx_logo", logo.spriteName);
		Assert.False(setting.LanguageJpCheckSprite.gameObject.activeSelf);
	}

	[Fact]
	public void TheVolumeSlidersSetAndKeepTheVolumes() {
		Host.Boot();
		SceneManager2.instance.Load("StageSelect000");
		Player.Run(3);
		GameObject.Find("SettingButton").SendMessage("OnClick");
		// Setting the slider values drives the volumes directly. After Restart they come back from
		// the saved settings.
		GameObject.Find("BGMVolume").GetComponent<UIProgressBar>().value = 0.25f;
		GameObject.Find("SEVolume").GetComponent<UIProgressBar>().value = 0.5f;
		Assert.Equal(0.25f, MainManager.instance.bgm.volume);
		Assert.Equal(0.5f, MasterAudio.MasterVolumeLevel);
		Restart();
		Host.Boot();
		Assert.Equal(0.25f, MainManager.instance.BGMVolume);
		Assert.Equal(0.5f, MainManager.instance.SEVolume);
	}
}
