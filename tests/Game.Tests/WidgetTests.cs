/*
 * Each test builds its widgets with Player.Create, which takes a lambda that sets fields before
 * the widget first runs. Player.Frame advances one frame and Player.Run advances the given number
 * of frames. Clicks and button calls are sent as Unity messages, and the checks read back sprite
 * names, labels, transforms and active flags.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class WidgetTests : HostTest {
	[Fact]
	public void PaletteSelectsAModeAndABlockPaintsItThenErasesOnASecondClick() {
		// clearBlockNum and clearPanelNum are static, so they carry over from earlier tests unless
		// they are reset here before the block counts are checked.
		CreateBlock.clearBlockNum = CreateBlock.clearPanelNum = 0;
		Palette bubble = Player.Create<Palette>(p => p.mode = 23);
		Palette plate = Player.Create<Palette>(p => p.mode = 2);
		CreateBlock block = Player.Create<CreateBlock>(b => b.indexX = 1);
		Player.Frame();
		// After one frame and before any click, SelectMode is already 1 and the bubble palette's
		// check mark is hidden.
		Assert.Equal(1, Palette.SelectMode);
		Assert.False(bubble.check.gameObject.activeSelf);

		bubble.gameObject.SendMessage("OnClick");
		Player.Frame();
		Assert.True(bubble.check.gameObject.activeSelf);
		// With mode 23 selected, one click paints the block: its sprite becomes block_8_1, its
		// background bg_block_2, and the block count rises to 1. A second click clears the block
		// back to mode 0 and lowers the count to 0.
		block.gameObject.SendMessage("OnClick");
		Assert.Equal(23, block.blockmode);
		Assert.Equal("block_8_1", block.sprite.spriteName);
		Assert.Equal("bg_block_2", block.backGround.spriteName);
		Assert.Equal(1, CreateBlock.clearBlockNum);
		block.gameObject.SendMessage("OnClick");
		Assert.Equal(0, block.blockmode);
		Assert.Equal(0, CreateBlock.clearBlockNum);

		// Selecting the mode-2 palette and clicking the same block sets a plate instead: plateLife
		// becomes 2, plateSprite shows block_6_2, and the panel count becomes 1.
		plate.gameObject.SendMessage("OnClick");
		block.gameObject.SendMessage("OnClick");
		Assert.Equal(2, block.plateLife);
		Assert.Equal("block_6_2", block.plateSprite.spriteName);
		Assert.True(block.plateSprite.gameObject.activeSelf);
		Assert.Equal(1, CreateBlock.clearPanelNum);
	}

	[Fact]
	public void CountDownTicksEachSecondWhileUncoveredAndSendsItsMessageAtZero() {
		CountDown count = Player.Create<CountDown>(c => {
			c.numberStart = 2;
			// The countdown's send target is its own game object, and the message it sends is
			// CountDownStop.
			c.sendObjects = new List<CountDown.SendObject> { new CountDown.SendObject { sendObject = c.gameObject, methodName = "CountDownStop" } };
		});
		Assert.Equal("num_2", count.numberSprite.spriteName);
		// The number stays at num_2 for 90 frames while frontObject is active. Only after
		// frontObject is hidden do 62 frames give one tick, and 60 more frames give the next.
		Player.Run(90);
		Assert.Equal("num_2", count.numberSprite.spriteName);
		count.frontObject.SetActive(false);
		Player.Run(62);
		Assert.Equal("num_1", count.numberSprite.spriteName);
		Player.Run(60);
		Assert.Equal("num_0", count.numberSprite.spriteName);
		// At zero the counter holds on num_0 for 120 more frames.
		Player.Run(120);
		Assert.Equal("num_0", count.numberSprite.spriteName);
		// Shown again, it counts again.
		count.gameObject.SetActive(false);
		count.gameObject.SetActive(true);
		Player.Run(62);
		Assert.Equal("num_1", count.numberSprite.spriteName);
	}

	[Fact]
	public void EffectShowsTheComboLevelsSpritePopsItAndStartsTheColourTween() {
		Effect effect = Player.Create<Effect>(e => e.effectLevel = new List<Effect.EffectLevel> {
			new Effect.EffectLevel { combo = 3, spriteName = "good" },
			new Effect.EffectLevel { combo = 5, spriteName = "great" },
			new Effect.EffectLevel { combo = 10, spriteName = "excellent" }
		});
		// A combo of 2 is below the lowest level of 3, so no sprite name is set. A combo of 6
		// reaches 5 but not 10, so it picks "great", and 12 picks "excellent".
		effect.TweenEffect(2);
		Assert.Null(effect.sprite.spriteName);
		effect.TweenEffect(6);
		Assert.Equal("great", effect.sprite.spriteName);
		Assert.False(effect.color.enabled);
		// Right after TweenEffect the sprite starts at nearly zero scale with the colour tween
		// off. After 20 frames it is at full scale and the colour tween is on.
		Assert.True(effect.transform.localScale.x < 0.01f);
		Player.Run(20);
		Assert.Equal(Vector3.one, effect.transform.localScale);
		Assert.True(effect.color.enabled);
		effect.TweenEffect(12);
		Assert.Equal("excellent", effect.sprite.spriteName);
	}

	[Fact]
	public void ScoreClosesHalfTheGapEachFrameThenSnaps() {
		// The label starts at 0 and halves the gap to 100 each frame, showing 50, then 75, then
		// 87.5 displayed as 87. Within 5 more frames it shows exactly 100.
		Score score = Player.Create<Score>(s => s.currentValue = 100);
		Player.Frame();
		Assert.Equal("50", score.numberLabel.text);
		Player.Run(2);
		Assert.Equal("87", score.numberLabel.text);
		Player.Run(5);
		Assert.Equal("100", score.numberLabel.text);
	}

	[Fact]
	public void BreathMoveWaitsItsStartTimeThenSwingsOnlyTheAxesWithSpeed() {
		// Only the y axis has a radius and a speed, so x stays at 5. For 30 frames the 0.5 start
		// time keeps the position unchanged, and 10 frames later y has moved to between 1 and 4.
		BreathMove breath = Player.Create<BreathMove>(b => {
			b.transform.localPosition = new Vector3(5, 0, 0);
			b.startTime = 0.5f;
			b.posMoveRadius = new Vector3(0, 10, 0);
			b.posMoveSpeed = new Vector3(0, 2, 0);
		});
		Player.Run(30);
		Assert.Equal(new Vector3(5, 0, 0), breath.transform.localPosition);
		Player.Run(10);
		Assert.Equal(5f, breath.transform.localPosition.x);
		Assert.InRange(breath.transform.localPosition.y, 1f, 4f);
	}

	[Fact]
	public void SpriteChangeAnimationStepsThroughItsListAndWraps() {
		SpriteChangeAnimation anim = Player.Create<SpriteChangeAnimation>(a => a.changeList = new[] {
			new SpriteChangeAnimation.ChangeSprite { changeTime = 0.5f, changeSpriteName = "open" },
			new SpriteChangeAnimation.ChangeSprite { changeTime = 0.25f, changeSpriteName = "close" }
		});
		// "open" lasts 0.5 and "close" 0.25. After 31 frames "close" is shown, and after 16 more
		// the list wraps back to "open".
		Player.Run(31);
		Assert.Equal("close", anim.changeSprite.spriteName);
		Player.Run(16);
		Assert.Equal("open", anim.changeSprite.spriteName);
	}

	[Fact]
	public void SpriteCollorChangeFillBlendsTheColourOfTheFillsBand() {
		SpriteCollorChangeFill fill = Player.Create<SpriteCollorChangeFill>(f => f.changeColorList = new List<SpriteCollorChangeFill.ChangeColorList> {
			new SpriteCollorChangeFill.ChangeColorList { color = new Color(1, 0, 0), changenum = 0f },
			new SpriteCollorChangeFill.ChangeColorList { color = new Color(0, 1, 0), changenum = 0.5f },
			new SpriteCollorChangeFill.ChangeColorList { color = new Color(0, 0, 1), changenum = 1f }
		});
		// A fillAmount of 0.75 lies halfway between the 0.5 green entry and the 1 blue entry, so
		// the two colours blend equally to (0, 0.5, 0.5). A fillAmount of 0 gives pure red.
		fill.changeSprite.fillAmount = 0.75f;
		Player.Frame();
		Assert.Equal(new Color(0, 0.5f, 0.5f), fill.changeSprite.color);
		fill.changeSprite.fillAmount = 0f;
		Player.Frame();
		Assert.Equal(new Color(1, 0, 0), fill.changeSprite.color);
	}

	[Fact]
	public void GearSettingOpensItsItemsAlongTheCurvesAndClosesThemAgain() {
		var item = new GearSetting.GearComponent {
			target = new GameObject("item"),
			label = Player.Create<UILabel>(),
			posCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)),
			sclXCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0.5f)),
			sclYCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0))
		};
		// The item starts at y 100. When fully open it is back at (0, 100, 0), and its scale is
		// (1.5, 1, 1), matching 1 plus the curves' end values of 0.5 for x and 0 for y.
		item.target.transform.localPosition = new Vector3(0, 100, 0);
		GearSetting gear = Player.Create<GearSetting>(g => {
			// gearTime and gearComponentList are non-public, so the lambda sets them by reflection
			// before the widget's first frame.
			typeof(GearSetting).GetField("gearTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(g, 0.5f);
			((List<GearSetting.GearComponent>)typeof(GearSetting).GetField("gearComponentList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(g)).Add(item);
		});
		Player.Frame();
		Assert.False(item.target.activeSelf);
		// Open returns true on the call that opens the gear and false on the call that closes it.
		// 31 frames outlast the 0.5 gearTime set above.
		Assert.True(gear.Open());
		Player.Run(31);
		Assert.True(item.target.activeSelf);
		Assert.Equal(new Vector3(0, 100, 0), item.target.transform.localPosition);
		Assert.Equal(new Vector3(1.5f, 1, 1), item.target.transform.localScale);
		Assert.Equal(1f, item.label.alpha);
		Assert.False(gear.Open());
		Player.Run(31);
		Assert.False(item.target.activeSelf);
		Assert.Equal(0f, item.label.alpha);
	}

	[Fact]
	public void TweenManagerStartsItsTweensAndChildParticlesAndSkipsChildTweens() {
		TweenManager manager = Player.Create<TweenManager>();
		TweenScale scale = manager.gameObject.AddComponent<TweenScale>();
		scale.enabled = false;
		var child = new GameObject("child");
		child.transform.parent = manager.transform;
		ParticleSystem particle = child.AddComponent<ParticleSystem>();
		TweenPosition move = child.AddComponent<TweenPosition>();
		// OnActiveAll enables the disabled tween on the manager's own object and starts the
		// particle system on its child.
		manager.OnActiveAll();
		Assert.True(scale.enabled);
		Assert.True(particle.isPlaying);
		// TweenSkipAll sets the child's TweenPosition duration to 0 while the manager's own
		// TweenScale keeps a duration of 1.
		TweenManager.TweenSkipAll(manager.gameObject);
		Assert.Equal(0f, move.duration);
		Assert.Equal(1f, scale.duration);
	}

	[Fact]
	public void ProgressBarSpinsUntilStoppedWhileTheRouletteItemStaysUpright() {
		ProgressBar spinner = Player.Create<ProgressBar>();
		RouletteTarget target = Player.Create<RouletteTarget>();
		target.transform.parent = spinner.transform;
		// After 15 frames the spinner is at 270 degrees, while the child's itemObject stays at 0
		// degrees.
		Player.Run(15);
		Assert.Equal(270f, spinner.transform.eulerAngles.z, 2);
		Assert.Equal(0f, target.itemObject.transform.eulerAngles.z, 2);
		// After Stop the spinner holds at 270 degrees for the next 15 frames.
		spinner.Stop();
		Player.Run(15);
		Assert.Equal(270f, spinner.transform.eulerAngles.z, 2);
	}
}
