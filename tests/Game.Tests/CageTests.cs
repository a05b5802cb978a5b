/*
 * Checks the cage scene: the animals and furniture it shows from the save data and the ORMAccess
 * database, stroking and feeding, putting animals in, pairing them and naming young ones, skills,
 * the furniture shop, dust and training levels, the wheel and swing, the first-visit tutorial and
 * the dress-up lock. Helpers insert database rows before OpenCage loads the scene, then drive
 * objects with the messages touch input sends and step frames. The constructor, which xUnit runs
 * before every test, clears static cage flags, because statics outlive the scene and a window left
 * asked to open would carry into the next test.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CageTests : HostTest {
	/// <summary>
	/// The ORMAccess held by the save data, so rows inserted here are the ones the cage loads and
	/// Row reads back.
	/// </summary>
	static ORMAccess Database { get { return SaveData.instance.oRMAccess; } }

	// No friend's home loaded and no window asked to open.
	public CageTests() {
		VisitManager.userOuchiInfo = null;
		CageManager.OpenVisitWindow = CageManager.OpenVisitorWindow = CatSelectWindow.CatSelectOpenFlag = false;
	}

	/// <summary>
	/// The scale goes in as a percentage; 50 makes the shown animal's scale 0.5 in the first test.
	/// </summary>
	static void Cat(int catNo, ORMAccess.UseFlagType useFlag, int scale = 100) {
		Database.InsertDataItem(ORMAccess.CategoryType.Cat, catNo, 0, 0, 0, scale, 0, 0, 0, 0, 0, 0, useFlag);
	}

	/// <summary>
	/// x and y become the item's place in the cage; the first test finds bowl 2 at (30, -100).
	/// </summary>
	static void Item(ORMAccess.CategoryType category, int itemNo, ORMAccess.UseFlagType useFlag, int x = 0, int y = 0) {
		Database.InsertDataItem(category, itemNo, x, y, 0, 0, 1, 0, 0, 0, 0, 0, useFlag);
	}

	// The player has a name, so the name window does not open over the cage.
	static CageManager OpenCage() {
		SaveData.instance.data.userName = "Player";
		SceneManager2.instance.Load("Cage");
		Player.Run(3);
		return GameObject.Find("CageManager").GetComponent<CageManager>();
	}

	static Header CageHeader() {
		return GameObject.Find("UI Root").GetComponent<Header>();
	}

	/// <summary>
	/// Icons are named after the animal number and its identity number, so a young one from a pair
	/// is found by its item_id and state03.
	/// </summary>
	static CatIcon Icon(int catNo, int identityNo = 0) {
		return GameObject.Find("CatIcon" + catNo + "_" + identityNo).GetComponent<CatIcon>();
	}

	static void Press(string name) {
		GameObject.Find(name).SendMessage("OnClick");
	}

	/// <summary>
	/// Reads the row again on each call, so asserts see values the game wrote after earlier clicks.
	/// </summary>
	static Tbl_User_Item Row(int catNo, int identityNo = 0) {
		return Database.GetDataItemOne(ORMAccess.CategoryType.Cat, catNo, identityNo);
	}

	// A finger moving over the animal for that many frames.
	static void Stroke(CatManager cat, int frames) {
		cat.gameObject.SendMessage("TouchEventDown");
		// Each move is followed by a frame; 150 of them bring the count to 10 in the stroking
		// test, while the tutorial moves on after 15.
		for(int i = 0; i < frames; i++) {
			cat.gameObject.SendMessage("TouchEventMove");
			Player.Frame();
		}
		cat.gameObject.SendMessage("TouchEventUp");
	}

	// A finger held on the animal until it is caught, moved to the point and lifted.
	static void Drop(CatManager cat, Vector2 point) {
		// The touch starts at the animal's own place and, after 40 held frames, jumps to the point
		// for one frame before the finger lifts; clearing the touches leaves later frames without
		// a finger.
		Input.SetTouches(cat.transform.localPosition);
		cat.gameObject.SendMessage("TouchEventDown");
		for(int i = 0; i < 40; i++) {
			cat.gameObject.SendMessage("TouchEventStationary");
			Player.Frame();
		}
		Input.SetTouches(point);
		Player.Frame();
		cat.gameObject.SendMessage("TouchEventUp");
		Input.SetTouches();
	}

	/// <summary>
	/// Checks the condition before each frame and stops when it holds or after the given frames,
	/// then asserts it, so a timeout fails the test.
	/// </summary>
	static void RunUntil(System.Func<bool> done, int frames) {
		for(int i = 0; i < frames && !done(); i++) {
			Player.Frame();
		}
		Assert.True(done());
	}

	[Fact]
	public void TheCageOpensWithTheAnimalsAndFurnitureOfTheSaveDataAndDatabase() {
		Host.Boot();
		// Cats 1 and 2 are placed in the first cage, cat 2 at half size, and cat 3 is only owned;
		// bowl 2 and decoration 3 are placed at given points, while bowl 1 and decoration 5 are
		// only owned.
		Cat(1, ORMAccess.UseFlagType.Cage1);
		Cat(2, ORMAccess.UseFlagType.Cage1, 50);
		Cat(3, ORMAccess.UseFlagType.Get);
		Item(ORMAccess.CategoryType.Bowl, 1, ORMAccess.UseFlagType.Get);
		Item(ORMAccess.CategoryType.Bowl, 2, ORMAccess.UseFlagType.Cage1, 30, -100);
		Item(ORMAccess.CategoryType.Decoration, 3, ORMAccess.UseFlagType.Cage1, 50, -20);
		Item(ORMAccess.CategoryType.Decoration, 5, ORMAccess.UseFlagType.Get);
		CageManager cage = OpenCage();

		// Only placed animals are shown, in number order, and CageManager.catNum counts them.
		List<CatManager> shown = cage.catList.FindAll(cat => cat.gameObject.activeSelf);
		Assert.Equal(2, CageManager.catNum);
		Assert.Equal(new[] { 1, 2 }, shown.ConvertAll(cat => cat.catNo));
		Assert.Equal(0.5f, shown[1].scale);
		// The check mark appears only on placed animals; cat 4 has no row, so its icon is locked.
		Assert.True(Icon(1).checkSprite.gameObject.activeSelf);
		Assert.False(Icon(3).checkSprite.gameObject.activeSelf);
		Assert.True(Icon(4).lockSprite.gameObject.activeSelf);
		// The placed bowl takes its row's point and the sprite named after its number; with no toy
		// row the toy stays hidden.
		Assert.True(cage.bowl.gameObject.activeSelf);
		Assert.Equal(new Vector2(30, -100), (Vector2)cage.bowl.transform.localPosition);
		Assert.Equal("bowl_2", cage.bowl.itemSprite.spriteName);
		Assert.False(cage.toy.gameObject.activeSelf);
		// decorationList[2] holds decoration 3 and [4] holds decoration 5, so the placed one is
		// shown and the owned one hidden.
		Assert.True(cage.decorationManager.decorationList[2].gameObject.activeSelf);
		Assert.Equal(new Vector2(50, -20), (Vector2)cage.decorationManager.decorationList[2].transform.localPosition);
		Assert.Equal("decoration_3", cage.decorationManager.decorationList[2].itemSprite.spriteName);
		Assert.False(cage.decorationManager.decorationList[4].gameObject.activeSelf);
	}

	[Fact]
	public void StrokingCountsAndRaisesTheFeelingItsNoticesCloseByTheirButtonsAndTheBowlFeedsTheAnimal() {
		Host.Boot();
		Cat(1, ORMAccess.UseFlagType.Cage1);
		Item(ORMAccess.CategoryType.Bowl, 1, ORMAccess.UseFlagType.Cage1);
		Item(ORMAccess.CategoryType.Food, 1, ORMAccess.UseFlagType.Cage1);
		CageManager cage = OpenCage();
		CatManager cat = cage.catList[0];

		// 150 frames of stroking count 10 strokes in the row's state01, the static total, the
		// animal's own count, the training points and the label.
		Stroke(cat, 150);
		Player.Frame();
		Assert.Equal(10, Row(1).state01);
		Assert.Equal(10, CatManager.StrokeNum);
		Assert.Equal(10, cat.thisStrokeNum);
		Assert.Equal("feeling_1", cat.feelingSprite.spriteName);
		Assert.Equal(10, SaveData.instance.data.trainingExp);
		Assert.Equal("10", Field<UILabel>(cage, "strokeNumLabel").text);
		// Ten training points reach level 2, so the level-up window opens, and its CloseButton
		// closes it.
		MessageWindow levelUp = cage.catBase.trainingLevelManager.levelUpWindow;
		Assert.Equal("Training level 2!", levelUp.text);
		Press(levelUp.window, "CloseButton");
		Assert.False(levelUp.openFlag);

		// With no lives left, 15 more frames of stroking add nothing to state01 and open the tired
		// window instead.
		SaveData.instance.data.chancePoint = 0;
		Stroke(cat, 15);
		Assert.Equal(10, Row(1).state01);
		Assert.True(cage.userTiredMaxWindow.openFlag);
		Press(cage.userTiredMaxWindow.window, "CloseButton");

		// Touching the bowl fills it, and within 2000 frames the animal eats, which sets the row's
		// state02 to 1 and moves the food sprite on to its third frame.
		cage.bowl.gameObject.SendMessage("TouchEventDown");
		Assert.Equal("food_1_2", cage.bowl.foodSprite.spriteName);
		RunUntil(() => Row(1).state02 == 1, 2000);
		Assert.Equal("food_1_3", cage.bowl.foodSprite.spriteName);
	}

	[Fact]
	public void AnimalsGoInAndOutArePairedAndNamed() {
		Host.Boot();
		// Four owned animals, cat 3 at half size, and room for one in the cage.
		for(int catNo = 1; catNo <= 4; catNo++) {
			Cat(catNo, ORMAccess.UseFlagType.Get, catNo == 3 ? 50 : 100);
		}
		SaveData.instance.data.catCapacityCurrent = 1;
		CageManager cage = OpenCage();
		Press("CatSelectButton");
		Player.Frame();
		Assert.True(cage.catSelectWindow.catSelectWindow.openFlag);

		// Placing cat 1 marks its row Cage1, cat 2 finds the cage full and the buy window offers
		// more capacity, and a second click on cat 1 takes it out again.
		Icon(1).gameObject.SendMessage("OnClick");
		Assert.Equal(1, CageManager.catNum);
		Assert.Equal((int)ORMAccess.UseFlagType.Cage1, Row(1).use_flag);
		Assert.True(Icon(1).checkSprite.gameObject.activeSelf);
		Icon(2).gameObject.SendMessage("OnClick");
		Assert.Equal(1, CageManager.catNum);
		Assert.Equal(BuyDiamondButton.ItemType.CatCapacity, cage.catSelectWindow.button.itemType);
		Assert.True(cage.catSelectWindow.button.buyDiamondWindow.messageWindow.openFlag);
		cage.catSelectWindow.button.buyDiamondWindow.Close();
		Icon(1).gameObject.SendMessage("OnClick");
		Assert.Equal(0, CageManager.catNum);
		Assert.Equal((int)ORMAccess.UseFlagType.Get, Row(1).use_flag);

		CatSelectWindow window = cage.catSelectWindow;
		// mixHidden switches the window to pairing: cat 3 is not taken and gets no heart, cats 1
		// and 2 become the pair, and a fourth pick is refused with the up-to-two message.
		Press("mixHidden");
		Icon(3).gameObject.SendMessage("OnClick");
		Icon(1).gameObject.SendMessage("OnClick");
		Icon(2).gameObject.SendMessage("OnClick");
		Assert.Equal(new[] { Icon(1), Icon(2) }, window.couplingCatList);
		Assert.False(Icon(3).heartSprite.gameObject.activeSelf);
		Icon(4).gameObject.SendMessage("OnClick");
		Assert.Equal("Up to two animalss!", cage.catOverWindow.text);
		// StartCoupling marks the pair's rows Coupling, and a pairing animal can then no longer be
		// put in the cage.
		Press("StartCoupling");
		Player.Frame();
		Assert.Equal((int)ORMAccess.UseFlagType.Coupling, Row(2).use_flag);
		Icon(1).gameObject.SendMessage("OnClick");
		Assert.Equal("Coupling!", cage.catOverWindow.text);
		cage.catOverWindow.Close();
		window.catSelectWindow.Close();

		// Cat 4 goes in and is the only shown animal; a quick tap opens its status window, which
		// shows none of its 10 strokes yet.
		Icon(4).gameObject.SendMessage("OnClick");
		CatManager cat = cage.catList.Find(c => c.gameObject.activeSelf);
		cat.gameObject.SendMessage("TouchEventDown");
		cat.gameObject.SendMessage("TouchEventUp");
		Assert.True(cage.catStatusWindow.catStatusWindow.openFlag);
		Assert.Equal("0/10", cage.catStatusWindow.strokeLabel.text);
		// The name typed and confirmed is stored in the animal's row.
		Press("ChangeName");
		NameInputWindow nameWindow = cage.catStatusWindow.nameInputWindow;
		Assert.True(nameWindow.window.openFlag);
		nameWindow.inputName.text = "Momo";
		Press("OkButton");
		Assert.Equal("Momo", Row(4).name);
	}

	[Fact]
	public void APairsYoungOneWaitsUntilTheServerAnswersThenIsNamed() {
		Host.Boot();
		// Both animals are already pairing, so opening the select window adds a young one marked
		// Waiting with state04 at 50 and marks the parents CouplingEnd.
		Cat(1, ORMAccess.UseFlagType.Coupling);
		Cat(2, ORMAccess.UseFlagType.Coupling);
		CageManager cage = OpenCage();
		Press("CatSelectButton");
		Player.Frame();
		Tbl_User_Item young = SaveData.instance.tbl_user_catList.Find(cat => cat.use_flag == (int)ORMAccess.UseFlagType.Waiting);
		Assert.Equal(50, young.state04);
		Assert.Equal((int)ORMAccess.UseFlagType.CouplingEnd, Row(1).use_flag);
		CatIcon youngIcon = Icon(young.item_id, young.state03);
		Assert.True(youngIcon.babySprite.gameObject.activeSelf);

		// Without a server the first click starts a request, a second click meanwhile is told that
		// another animal is being sent, and the next frame ends the request with a network error,
		// leaving the young one Waiting.
		youngIcon.gameObject.SendMessage("OnClick");
		Assert.Equal("Communicating.", cage.catOverWindow.text);
		youngIcon.gameObject.SendMessage("OnClick");
		Assert.Equal("Others animals communicating", cage.catOverWindow.text);
		Player.Frame();
		Assert.Equal("Network Error.", cage.catOverWindow.text);
		Assert.Equal((int)ORMAccess.UseFlagType.Waiting, Row(young.item_id, young.state03).use_flag);

		// With the local server the click reports a category 101 action and opens the name window;
		// afterwards the young one and its parent are marked Get.
		using(var server = new LocalServer()) {
			youngIcon.gameObject.SendMessage("OnClick");
			LocalServer.RunUntil(() => cage.catSelectWindow.babyNameInputWindow.window.openFlag);
			Assert.Equal("101", server.server.players.actions[0].fields["action_category"]);
		}
		Assert.Equal((int)ORMAccess.UseFlagType.Get, Row(young.item_id, young.state03).use_flag);
		Assert.Equal((int)ORMAccess.UseFlagType.Get, Row(1).use_flag);
	}

	[Fact]
	public void ASkillIsUnlockedForCoinsAndRefusedWithoutThem() {
		Host.Boot();
		Cat(1, ORMAccess.UseFlagType.Get);
		// An animal the master data doesn't know unlocks for free.
		Cat(99, ORMAccess.UseFlagType.Get);
		CageManager cage = OpenCage();
		CatSkillSelectWindow skills = GameObject.Find("CatSkillSelectWindow").GetComponent<CatSkillSelectWindow>();
		// The skill button opens the animal list, where cat 1's skill is still locked.
		skills.catSkillButton.gameObject.SendMessage("OnClick");
		Player.Frame();
		Assert.True(skills.catSelectWindow.openFlag);
		CatIcon icon = GameObject.Find("SkillIcon1_0").GetComponent<CatIcon>();
		CatSkillUnlockWindow unlock = skills.catSkillUnlockWindow;
		GameObject unlockButton = GameObject.Find("UnlockButton");
		Assert.True(icon.skillLockSprite.gameObject.activeSelf);
		Assert.Equal("Skill 1", icon.skillNormalLabel.text);

		// Five coins are short of the price of 10, so the unlock button opens the coin shop,
		// spends nothing and leaves state07 at 0.
		SaveData.instance.data.coinNum = 5;
		icon.gameObject.SendMessage("OnClick");
		Assert.True(unlock.unlockWindow.openFlag);
		Assert.Equal("x10", unlock.coinValueLabel.text);
		unlockButton.SendMessage("OnClick");
		Assert.True(unlock.coinShopWindow.openFlag);
		Assert.Equal(5, SaveData.instance.data.coinNum);
		Assert.Equal(0, Row(1).state07);

		// With 25 coins the unlock spends 10, sets state07 to 1, closes the window and takes the
		// lock off the icon.
		SaveData.instance.data.coinNum = 25;
		unlockButton.SendMessage("OnClick");
		Player.Frame();
		Assert.Equal(15, SaveData.instance.data.coinNum);
		Assert.Equal(1, Row(1).state07);
		Assert.False(unlock.unlockWindow.openFlag);
		Assert.False(icon.skillLockSprite.gameObject.activeSelf);

		// Cat 99 costs nothing, and its unlock goes through without coins.
		GameObject.Find("SkillIcon99_0").SendMessage("OnClick");
		Assert.Equal("x0", unlock.coinValueLabel.text);
		unlockButton.SendMessage("OnClick");
		Assert.False(unlock.unlockWindow.openFlag);
		Assert.Equal(1, Row(99).state07);

		// Clicking an unlocked icon picks that animal's skill: it becomes UseCat and
		// SaveSkillCatNo, and the button shows its skill.
		icon.gameObject.SendMessage("OnClick");
		Assert.Equal(1, CatSkillSelectWindow.UseCat.item_id);
		Assert.Equal(1, skills.SaveSkillCatNo);
		Assert.Equal("Skill 1", skills.catSkillButton.skillLabel.text);
	}

	[Fact]
	public void TheHeadersFurnitureShopSellsByGradeForCoinsOrNutsPlacesTheBedAndItsTabsSwitchTheCategory() {
		Host.Boot();
		// One cleared stage, so the header shows the furniture shop's button.
		SaveData.instance.data.stageStars.Add(3);
		CageManager cage = OpenCage();
		CageHeader().furnitureShopButton.SendMessage("OnClick");
		Player.Run(2);
		// Finds a shown shop row by name and gives null when the current tab does not show it.
		System.Func<string, ShopItem> row = name => System.Array.Find(cage.furniturShopWindow.GetComponentsInChildren<ShopItem>(false), r => r.name == name);
		BuyDiamondWindow buy = GameObject.Find("BuyDiamondWindow").GetComponent<BuyDiamondWindow>();
		// With 1300 coins, Bed 1, Bed 2 and Bed 3 are bought in turn: the coins end at 0, Bed 2 is
		// owned although it started locked, Bed 3 is not owned and the buy-check window stays
		// open.
		SaveData.instance.data.coinNum = 1300;
		Assert.True(row("Bed 2").lockFlag);
		foreach(string name in new[] { "Bed 1", "Bed 2", "Bed 3" }) {
			row(name).buyDiamondButton.gameObject.SendMessage("OnClick");
			GameObject.Find("BuyButton").SendMessage("OnClick");
			Player.Run(2);
		}
		Assert.Equal(0, SaveData.instance.data.coinNum);
		Assert.True(row("Bed 2").haveFlag);
		Assert.False(row("Bed 3").haveFlag);
		Assert.True(buy.buyCheckWindow.messageWindow.openFlag);

		// Using Bed 1 places it in the cage, and using Bed 2 puts Bed 1 back to Get, so one bed is
		// placed at a time; using Bed 2 again takes it out.
		row("Bed 1").useButton.SendMessage("OnClick");
		Player.Run(2);
		Assert.Equal((int)ORMAccess.UseFlagType.Cage1, Database.GetDataItemOne(ORMAccess.CategoryType.Bed, 1, 0).use_flag);
		Assert.True(cage.bed.gameObject.activeSelf);
		Assert.Equal("bed_1", cage.bed.itemSprite.spriteName);
		row("Bed 2").useButton.SendMessage("OnClick");
		Player.Run(2);
		Assert.Equal((int)ORMAccess.UseFlagType.Get, Database.GetDataItemOne(ORMAccess.CategoryType.Bed, 1, 0).use_flag);
		Assert.True(row("Bed 2").useFlag);
		row("Bed 2").useButton.SendMessage("OnClick");
		Player.Run(2);
		Assert.Equal((int)ORMAccess.UseFlagType.Get, Database.GetDataItemOne(ORMAccess.CategoryType.Bed, 2, 0).use_flag);

		// The bowl tab starts marked new; opening it lists bowls instead of beds and clears the
		// mark, which GetTabIsNew also reports.
		TabItem tab = System.Array.Find(cage.furniturShopWindow.GetComponentsInChildren<TabItem>(false), t => t.category == BuyDiamondWindow.Category.Bowl);
		Assert.True(tab.newSprite.gameObject.activeSelf);
		tab.gameObject.SendMessage("OnClick");
		Player.Run(2);
		Assert.NotNull(row("Bowl 1"));
		Assert.Null(row("Bed 1"));
		Assert.False(tab.newSprite.gameObject.activeSelf);
		Assert.False(BuyDiamondWindow.GetTabIsNew(BuyDiamondWindow.Category.Bowl));
	}

	[Fact]
	public void TheHeaderTakesTheAnimalsToTheDressUpRoomWhoseRaceButtonStartsTheRun() {
		using var local = new LocalServer();
		Host.Boot();
		OpenCage();
		// The race button stays hidden in the cage even after the server has turned it on; from
		// the dress-up room a click on it loads RunGame.
		LocalServer.RunUntil(() => DiamondShop.RaceButtonActive);
		Assert.False(CageHeader().raceButton.activeSelf);
		CageHeader().dressUpSceneButton.SendMessage("OnClick");
		Player.Run(3);
		Assert.True(CageManager.DressUpScene);
		CageHeader().raceButton.SendMessage("OnClick");
		Player.Run(2);
		Assert.Equal("RunGame", Application.loadedLevelName);
	}

	[Fact]
	public void DustComesOnItsTimerAndCleaningFillsTheLevelMeter() {
		Host.Boot();
		// Nine points, one short of level 2.
		SaveData.instance.data.trainingExp = 9;
		CageManager cage = OpenCage();
		System.Func<List<DustManager>> dust = () => new List<DustManager>(cage.GetComponentsInChildren<DustManager>(false));
		// A fresh save has 5 to 7 pieces of dust, each shown as a DustManager.
		int count = SaveData.instance.data.dustNum;
		Assert.InRange(count, 5, 7);
		Assert.Equal(count, dust().Count);
		TrainingLevelMeter meter = cage.catBase.trainingLevelManager.trainingLevelMeter;
		Assert.Equal("1", meter.nowLevel.text);

		// Cleaning one piece removes it from the cage and from the saved count and adds one
		// training point, reaching level 2 with 0 points shown.
		dust()[0].gameObject.SendMessage("TouchEventDown");
		Player.Frame();
		Assert.Equal(count - 1, dust().Count);
		Assert.Equal(count - 1, SaveData.instance.data.dustNum);
		Assert.Equal(10, SaveData.instance.data.trainingExp);
		Assert.Equal("2", meter.nowLevel.text);
		Assert.Equal("0", meter.empirical.text);
		cage.catBase.trainingLevelManager.levelUpWindow.Close();
		// At 94 points, one more piece reaches level 10, the top, shown as MAX with a full meter.
		SaveData.instance.data.trainingExp = 94;
		dust()[0].gameObject.SendMessage("TouchEventDown");
		Assert.Equal("10", meter.nowLevel.text);
		Assert.Equal("MAX", meter.empirical.text);
		Assert.Equal(1f, meter.meterSprite.fillAmount);

		// Reopening shows both cleaned pieces still gone; a timer that has almost run out brings 5
		// to 7 new pieces and starts the timer again above 8999.
		cage = OpenCage();
		Assert.Equal(count - 2, dust().Count);
		SaveData.instance.data.dustTimer = 0.01f;
		cage = OpenCage();
		Assert.InRange(dust().Count, 5, 7);
		Assert.True(SaveData.instance.data.dustTimer > 8999);
	}

	[Fact]
	public void TheWheelTurnsAndSlowsAndTheSwingSwings() {
		Host.Boot();
		Cat(1, ORMAccess.UseFlagType.Cage1);
		// The wheel stands 100 to the right and the swing 100 to the left, where Drop puts the
		// animal.
		Item(ORMAccess.CategoryType.Wheel, 1, ORMAccess.UseFlagType.Cage1, 100, 0);
		Item(ORMAccess.CategoryType.Swing, 2, ORMAccess.UseFlagType.Cage1, -100, 0);
		CageManager cage = OpenCage();
		CatManager cat = cage.catList[0];

		// Dropped on the wheel, the animal runs in it: after 60 frames the wheel has rotation
		// power and both sprites show wheel frames.
		Drop(cat, new Vector2(100, 0));
		Assert.True(cat.wheelFlag);
		Player.Run(60);
		Assert.True(cage.wheel.rotationPower > 0);
		Assert.StartsWith("wheel_1_", cage.wheel.itemSprite.spriteName);
		Assert.StartsWith("cat1_wheel_", cat.catSprite.spriteName);

		// Dropped on the swing, it leaves the wheel; the swing's own sprite and roof are hidden
		// while the animal is drawn swinging, its frame changes over 15 frames and the wheel's
		// power falls.
		Drop(cat, new Vector2(-100, 0));
		Assert.False(cat.wheelFlag);
		float power = cage.wheel.rotationPower;
		Assert.True(cat.swingFlag);
		Assert.Equal(0, cage.swing.itemSprite.alpha);
		Assert.Equal(0, cage.swing.roof.alpha);
		Assert.Equal("swing_2_2", cage.swing.roof.spriteName);
		string frame = cat.catSprite.spriteName;
		Player.Run(15);
		Assert.StartsWith("cat1_swing_", cat.catSprite.spriteName);
		Assert.NotEqual(frame, cat.catSprite.spriteName);
		Assert.True(cage.wheel.rotationPower < power);

		// Dropped away from both, it leaves the swing, whose sprite shows again.
		Drop(cat, new Vector2(0, -200));
		Assert.False(cat.swingFlag);
		Assert.Equal(1, cage.swing.itemSprite.alpha);
	}

	[Fact]
	public void TheFirstVisitTutorialStepsThroughItsFingersAndMessages() {
		Host.Boot();
		Cat(1, ORMAccess.UseFlagType.Get);
		Item(ORMAccess.CategoryType.Bowl, 1, ORMAccess.UseFlagType.Get);
		Item(ORMAccess.CategoryType.Food, 1, ORMAccess.UseFlagType.Cage1);
		// Past the first stage: the header shows the furniture shop's button.
		SaveData.instance.data.stageStars.Add(3);
		CageManager cage = OpenCage();
		// On the first visit a wallpaper shows, and clicking it opens eight help pages; seven
		// clicks on next reach the last page, and its end button closes them.
		Assert.True(Field<GameObject>(cage, "firstWallPaper").activeSelf);
		Field<GameObject>(cage, "firstWallPaper").SendMessage("OnClick");
		HelpManager help = cage.catHelpManager;
		Assert.True(help.helpPaper.activeSelf);
		Assert.Equal("1/8", help.pageIndexLabel.text);
		Assert.Equal("help_jp_1", help.resourcesBytesLoader.GetComponent<Renderer>().sharedMaterial.mainTexture.name);
		for(int page = 2; page <= 8; page++) { help.nextPaperButton.gameObject.SendMessage("OnClick"); }
		Assert.Equal("8/8", help.pageIndexLabel.text);
		help.endObject.SendMessage("OnClick");
		Assert.False(help.helpPaper.activeSelf);
		Player.Frame();
		Assert.Equal("Let's put animals.", cage.tutorialLabel.text);
		// The first step asks the player to put animals in and shows the finger at a fixed point.
		Assert.Equal(new Vector3(61, 318), cage.finger.transform.localPosition);
		Assert.True(cage.finger.gameObject.activeSelf);

		Press("CatSelectButton");
		Player.Frame();
		// Each label changes only after the expected action: opening the select window, then
		// picking an animal, which clears the message.
		Assert.Equal("Please tap the animals.", cage.tutorialLabel.text);
		Icon(1).gameObject.SendMessage("OnClick");
		Player.Frame();
		Assert.Equal("", cage.tutorialLabel.text);
		Assert.False(cage.tutorialMessage.activeSelf);

		Press("CloseButton");
		Player.Frame();
		CatManager cat = cage.catList[0];
		// The finger follows the animal, held 70 above it within 5 units.
		Assert.Equal("Please stroking\nthe animals.", cage.tutorialLabel.text);
		Assert.InRange(Vector3.Distance(cat.transform.localPosition + new Vector3(0, 70), cage.finger.transform.localPosition), 0, 5);
		// Fifteen frames of stroking are enough for the tutorial to move on to the shop.
		Stroke(cat, 15);
		Assert.Equal("Let's go to the shop.", cage.tutorialLabel.text);
		CageHeader().furnitureShopButton.SendMessage("OnClick");
		Assert.Equal("Try to buy a bowl.", cage.tutorialLabel.text);
		Press("Bowl");
		Assert.Equal("Please put the bowl.", cage.tutorialLabel.text);
		// Using the first row of the bowl tab places the bowl and clears the label until the shop
		// closes.
		cage.furniturShopWindow.GetComponentsInChildren<ShopItem>(false)[0].useButton.SendMessage("OnClick");
		Assert.Equal("", cage.tutorialLabel.text);
		Press("ShopCloseButton");
		Assert.Equal("Please give the food\nto the animals.", cage.tutorialLabel.text);
		// The finger now sits 50 above the bowl.
		Assert.Equal(cage.bowl.transform.localPosition + new Vector3(0, 50), cage.finger.transform.localPosition);

		cage.bowl.gameObject.SendMessage("TouchEventDown");
		Assert.Equal("Please clean the room.", cage.tutorialLabel.text);
		// The dust is cleaned one piece per frame, and the tutorial flag stays off until every
		// piece is gone; one last frame ends the tutorial.
		foreach(DustManager dust in cage.GetComponentsInChildren<DustManager>(false)) {
			Assert.False(CageManager.CatTutorialFlag);
			dust.gameObject.SendMessage("TouchEventDown");
			Player.Frame();
		}
		Player.Frame();
		Assert.Equal("Tutorial ended.\nLet's got a animals\n on stage.", cage.tutorialLabel.text);
		Assert.True(CageManager.CatTutorialFlag);
	}

	// Below the dress-up's training level its lock lies over the dress-up room's button: a touch tells to end the cage's
	// tutorial first, then the level; its window closes by its button.
	[Fact]
	public void TheDressUpLockTellsToEndTheTutorialThenItsTrainingLevel() {
		Host.Boot();
		PlayerPrefs.SetInt(MainManager.settingLanguageKey, MainManager.languageEnglish);
		Cat(1, ORMAccess.UseFlagType.Get);
		// Runs once with the tutorial unfinished and once finished, with the training level left
		// below 10 both times.
		foreach(bool tutorialDone in new[] { false, true }) {
			CageManager.CatTutorialFlag = tutorialDone;
			CageManager cage = OpenCage();
			GameObject dressLock = Field<GameObject>(cage, "dressUpLock");
			Assert.Equal(CageHeader().dressUpSceneButton.transform, dressLock.transform.parent);
			Assert.True(dressLock.activeInHierarchy);
			dressLock.SendMessage("OnClick");
			Player.Frame();
			// Here the message depends only on the tutorial flag.
			Assert.Equal(tutorialDone ? "Please training level\n10 to unlock." : "Let's end the tutorial.", Field<UILabel>(cage, "dressUpLabel").text);
			MessageWindow window = Field<MessageWindow>(cage, "dressUpWindow");
			Press(window.window, "CloseButton");
			// The window's root object is checked, since its CloseButton hides it.
			Assert.False(window.window.activeSelf);
		}
	}
}
