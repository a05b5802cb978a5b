using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One animal: in the cage, on the stage map or as a list icon. It walks inside its walls, is
/// stroked, caught and thrown by touch, eats from the bowl, watches the toy and uses the furniture
/// it is dropped on.
/// </summary>
public class CatManager : MonoBehaviour {
	public enum MotionType {
		None,
		Walk,
		Stroke,
		Eat,
		Catch,
		Sleep,
		Wheel,
		Swing,
		Slide,
		Hurdle,
		Drink
	}

	const string StrokeNumKey = "StrokeNum";
	/// <summary>
	/// A finger moving over the animal for this long counts one stroke.
	/// </summary>
	const float StrokeTime = 0.25f;
	/// <summary>
	/// A finger held still on the animal for this long catches it.
	/// </summary>
	const float CatchTime = 0.6f;
	const float WalkSpeed = 120f;
	const float RunSpeed = 240f;
	const float ThrowDown = 0.9f;
	const float FrameTime = 0.25f;
	const int FrameMax = 2;
	const float HeartTime = 1f;
	/// <summary>
	/// Furniture this near where the animal lands is used.
	/// </summary>
	const float ItemDistance = 60f;
	const float UseTime = 8f;
	const float WheelPushTime = 1f;
	const float EatTime = 2f;
	const float ToyTime = 5f;
	const int FeelingMax = 3;

	public CageManager cageManager;
	public TrainingLevelManager trainingLevelManager;
	public UISprite catSprite;
	public UIPanel panel;
	public UISprite heartSprite;
	public UISprite exclamationSprite;
	public UISprite fukidasiSprite;
	public UISprite feelingSprite;

	public int catNo = 1;
	public int identityNo;
	/// <summary>
	/// 1 = grown; a young animal is smaller.
	/// </summary>
	public float scale = 1f;
	public float WallYUnderGap;
	public bool nonWall;
	public bool iconFlag;

	public bool bedSleepFlag;
	public bool wheelFlag;
	public bool swingFlag;
	public bool hurdleFlag;
	public bool slideFlag;
	public bool drinkWaterFlag;
	public bool dressupWindowFlag;
	public bool catchFlag;
	public bool toySeeFlag;
	public int thisStrokeNum;

	MotionType motion = MotionType.None;
	int frame;
	float frameTimer;
	float waitTimer;
	float heartTimer;
	float strokeTimer;
	float stationaryTimer;
	bool touchMoved;
	float useTimer;
	float wheelTimer;
	Vector3 target;
	bool moving;
	float speed;
	Vector3 velocity;
	Vector3 touchLast;
	bool toBowl;
	FurnitureManager useItem;
	int strokeNum;
	int eatNum;
	int needStroke = 1;
	int needEat = 1;
	float wallMinX = -240, wallMaxX = 240, wallMinY = -400, wallMaxY = 400;

	/// <summary>
	/// Strokes over all animals since the game was installed.
	/// </summary>
	public static int StrokeNum {
		get { return PlayerPrefs.GetInt(StrokeNumKey, 0); }
		set { PlayerPrefs.SetInt(StrokeNumKey, value); }
	}

	void Start() {
		if(cageManager != null) {
			InitWall();
		}
		ChangeAtlas(catNo, identityNo);
		if(heartTimer <= 0) {
			HideBubbles();
		}
	}

	void Update() {
		Animate();
		if(iconFlag) {
			return;
		}
		if(heartTimer > 0) {
			heartTimer -= Time.deltaTime;
			if(heartTimer <= 0) {
				HideBubbles();
			}
		}
		if(catchFlag) {
			FollowTouch();
		}
		else if(velocity != Vector3.zero) {
			Fly();
		}
		else if(useItem != null) {
			UseItem();
		}
		else if(moving) {
			Walk();
		}
		else if(cageManager != null) {
			Think();
		}
	}

	void HideBubbles() {
		heartSprite.gameObject.SetActive(false);
		exclamationSprite.gameObject.SetActive(false);
		if(fukidasiSprite != null) {
			fukidasiSprite.gameObject.SetActive(false);
		}
	}

	#region Sprite and motion
	public void ChangeAtlas(int catNo, int identityNo) {
		this.catNo = catNo;
		this.identityNo = identityNo;
		catSprite.atlas = Resources.Load("Cat" + catNo, typeof(UIAtlas)) as UIAtlas;
		catSprite.transform.localScale = Vector3.one * scale;
		frame = 0;
		SetSprite();
	}

	public void ChangeMotion(MotionType motion) {
		this.motion = motion;
		frame = 0;
		frameTimer = 0;
		SetSprite();
	}

	void Animate() {
		frameTimer += Time.deltaTime;
		if(frameTimer >= FrameTime) {
			frameTimer -= FrameTime;
			frame = (frame + 1) % FrameMax;
			SetSprite();
		}
	}

	void SetSprite() {
		catSprite.spriteName = string.Concat("cat", catNo, "_", motion.ToString().ToLower(), "_", frame + 1);
	}
	#endregion

	#region Feeling and strokes
	/// <summary>
	/// The animal's strokes and meals so far (state01, state02) and what it needs of each.
	/// </summary>
	public void ChangeInfo(int strokeNum, int eatNum, int needStroke, int needEat) {
		this.strokeNum = strokeNum;
		this.eatNum = eatNum;
		this.needStroke = Mathf.Max(1, needStroke);
		this.needEat = Mathf.Max(1, needEat);
	}

	/// <summary>
	/// Feeling runs from 0 to FeelingMax as strokes and meals reach what the animal needs; the
	/// bubble shows it for a moment.
	/// </summary>
	public void UpdateFeeling() {
		float love = (Mathf.Min(1f, (float)strokeNum / needStroke) + Mathf.Min(1f, (float)eatNum / needEat)) / 2;
		feelingSprite.spriteName = "feeling_" + (int)(love * FeelingMax);
		if(fukidasiSprite != null) {
			fukidasiSprite.gameObject.SetActive(true);
			heartTimer = HeartTime;
		}
	}

	void TouchEventDown() {
		strokeTimer = 0;
		stationaryTimer = 0;
		touchMoved = false;
	}

	void TouchEventMove() {
		stationaryTimer = 0;
		touchMoved = true;
		if(catchFlag || !CanTouch()) {
			return;
		}
		strokeTimer += Time.deltaTime;
		if(strokeTimer >= StrokeTime) {
			strokeTimer = 0;
			Stroke();
		}
	}

	void TouchEventStationary() {
		if(catchFlag || !CanTouch() || CheckCatchAll()) {
			return;
		}
		stationaryTimer += Time.deltaTime;
		if(stationaryTimer >= CatchTime) {
			Catch();
		}
	}

	/// <summary>
	/// A tap, neither stroke nor catch, opens the animal's status.
	/// </summary>
	void TouchEventUp() {
		stationaryTimer = 0;
		if(catchFlag) {
			Release();
		}
		else if(!touchMoved && CanTouch()) {
			cageManager.OpenCatStatusWindow(catNo, identityNo, scale);
		}
	}

	bool CanTouch() {
		return cageManager != null && !iconFlag && !cageManager.CheckWindowOpen() && !cageManager.CheckItemCatch() && !cageManager.CheckEmptyCollisionCatch();
	}

	/// <summary>
	/// Without lives the animal is too tired to count strokes.
	/// </summary>
	void Stroke() {
		if(SaveData.instance.data.chancePoint <= 0) {
			cageManager.OpenUserTiredWindow();
			return;
		}
		thisStrokeNum++;
		StrokeNum++;
		if(identityNo < 0) {
			VisitManager.AddFriendStrokeValue(VisitManager.StrokeType.Stroke);
		}
		else {
			strokeNum = SaveData.instance.oRMAccess.AddDataState(ORMAccess.CategoryType.Cat, catNo, identityNo, (int)ORMAccess.StateType.Stroke, 1);
		}
		heartSprite.gameObject.SetActive(true);
		if(useItem == null && !moving) {
			ChangeMotion(MotionType.Stroke);
		}
		UpdateFeeling();
		trainingLevelManager.AddLevelPoint(1, true, transform.localPosition, transform.localScale);
		cageManager.PlayStrokeNum();
		cageManager.animalsStrokeTutorial();
	}

	void Eat() {
		BowlManager bowl = cageManager.bowl;
		if(!bowl.CanEat()) {
			return;
		}
		bowl.EatFood();
		if(identityNo < 0) {
			VisitManager.AddFriendStrokeValue(VisitManager.StrokeType.Eat);
		}
		else {
			eatNum = SaveData.instance.oRMAccess.AddDataState(ORMAccess.CategoryType.Cat, catNo, identityNo, (int)ORMAccess.StateType.Eat, 1);
		}
		UpdateFeeling();
	}
	#endregion

	#region Walking
	/// <summary>
	/// Waits a moment (or watches the toy a while), then eats if the bowl has food, else walks
	/// somewhere.
	/// </summary>
	void Think() {
		waitTimer -= Time.deltaTime;
		if(waitTimer > 0) {
			return;
		}
		toySeeFlag = false;
		waitTimer = Random.Range(1f, 3f);
		if(motion == MotionType.Eat) {
			Eat();
			ChangeMotion(MotionType.None);
			return;
		}
		BowlManager bowl = cageManager.bowl;
		toBowl = bowl != null && bowl.gameObject.activeInHierarchy && bowl.CanEat();
		if(toBowl) {
			WalkTo(bowl.transform.localPosition, WalkSpeed);
		}
		else {
			WalkTo(new Vector3(Random.Range(wallMinX, wallMaxX), Random.Range(wallMinY, wallMaxY), transform.localPosition.z), WalkSpeed);
		}
	}

	void WalkTo(Vector3 position, float speed) {
		target = position;
		target.z = transform.localPosition.z;
		this.speed = speed;
		moving = true;
		ChangeMotion(MotionType.Walk);
	}

	void Walk() {
		Vector3 pos = transform.localPosition;
		Vector3 way = target - pos;
		float step = speed * Time.deltaTime;
		if(way.magnitude <= step) {
			transform.localPosition = target;
			moving = false;
			toySeeFlag = false;
			Arrive();
			return;
		}
		catSprite.transform.localScale = new Vector3(way.x < 0 ? -scale : scale, scale, scale);
		transform.localPosition = pos + way.normalized * step;
		CheckCollisionWall();
	}

	void Arrive() {
		if(toBowl) {
			toBowl = false;
			waitTimer = EatTime;
			ChangeMotion(MotionType.Eat);
			return;
		}
		ChangeMotion(MotionType.None);
	}

	/// <summary>
	/// Called to a touched point; a double touch shows the animal noticing it.
	/// </summary>
	public void SetTouchVelocity(Vector3 touchPos, bool doubleTouch) {
		toBowl = false;
		if(doubleTouch) {
			exclamationSprite.gameObject.SetActive(true);
			heartTimer = HeartTime;
		}
		WalkTo(touchPos, doubleTouch ? RunSpeed : WalkSpeed);
	}

	/// <summary>
	/// Free to come to a double touch or the toy: not held, thrown or busy.
	/// </summary>
	public bool CheckDoubleTouchCome() {
		return !iconFlag && !catchFlag && velocity == Vector3.zero && useItem == null && !toySeeFlag && motion != MotionType.Eat;
	}
	#endregion

	#region Walls
	/// <summary>
	/// The cage: 480 wide, 800 high, the floor raised by WallYUnderGap and the top lowered by 100.
	/// </summary>
	public void InitWall() {
		InitWall(CageManager.ScaleX / 2, 400, WallYUnderGap, 100);
	}

	/// <summary>
	/// Walls at ±wallX and ±wallY around the parent's origin, the floor raised by underGap and the
	/// top lowered by topGap; the animal's half width stays inside.
	/// </summary>
	public void InitWall(float wallX, float wallY, float underGap, float topGap) {
		float half = catSprite.width * scale / 2;
		wallMinX = -wallX + half;
		wallMaxX = wallX - half;
		wallMinY = -wallY + half + underGap;
		wallMaxY = wallY - half - topGap;
	}

	public void CheckCollisionWall() {
		if(nonWall) {
			return;
		}
		Vector3 pos = transform.localPosition;
		if(pos.x < wallMinX || pos.x > wallMaxX) {
			pos.x = Mathf.Clamp(pos.x, wallMinX, wallMaxX);
			velocity.x = -velocity.x;
		}
		if(pos.y < wallMinY || pos.y > wallMaxY) {
			pos.y = Mathf.Clamp(pos.y, wallMinY, wallMaxY);
			velocity.y = -velocity.y;
		}
		transform.localPosition = pos;
	}
	#endregion

	#region Catching and throwing
	/// <summary>
	/// Any animal of the cage held by a finger.
	/// </summary>
	public bool CheckCatchAll() {
		foreach(CatManager cat in cageManager.GetCatManagerList()) {
			if(cat != null && cat.gameObject.activeInHierarchy && cat.catchFlag) {
				return true;
			}
		}
		return false;
	}

	void Catch() {
		LeaveItem();
		moving = false;
		toBowl = false;
		catchFlag = true;
		touchLast = TouchPosition();
		ChangeMotion(MotionType.Catch);
		cageManager.InitStationaryNotCat();
	}

	void FollowTouch() {
		if(Input.touchCount == 0) {
			return;
		}
		Vector3 pos = TouchPosition();
		velocity = (pos - touchLast) / Time.deltaTime;
		touchLast = pos;
		pos.z = transform.localPosition.z;
		transform.localPosition = pos;
		CheckCollisionWall();
	}

	/// <summary>
	/// Let go over furniture, the animal uses it; else it flies on as thrown.
	/// </summary>
	void Release() {
		catchFlag = false;
		FurnitureManager item = ItemAt(transform.localPosition);
		if(item != null) {
			velocity = Vector3.zero;
			StartItem(item);
			return;
		}
		velocity.z = 0;
		ChangeMotion(MotionType.None);
	}

	void Fly() {
		transform.localPosition += velocity * Time.deltaTime;
		CheckCollisionWall();
		velocity *= ThrowDown;
		if(velocity.magnitude < 10f) {
			velocity = Vector3.zero;
		}
	}

	Vector3 TouchPosition() {
		Vector3 pos = Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : transform.position;
		return transform.parent.InverseTransformPoint(cageManager.catCamera.ScreenToWorldPoint(pos));
	}
	#endregion

	#region Toy
	/// <summary>
	/// The animal of the cage that watches the toy, if one does.
	/// </summary>
	public CatManager CheckSeeToyCat() {
		foreach(CatManager cat in cageManager.GetCatManagerList()) {
			if(cat != null && cat.gameObject.activeInHierarchy && cat.toySeeFlag) {
				return cat;
			}
		}
		return null;
	}

	/// <summary>
	/// The toy is picked up: the animal stops and watches it a while.
	/// </summary>
	public void SetToy(Vector3 toyPos) {
		moving = false;
		toBowl = false;
		toySeeFlag = true;
		waitTimer = ToyTime;
		exclamationSprite.gameObject.SetActive(true);
		heartTimer = HeartTime;
		catSprite.transform.localScale = new Vector3(toyPos.x < transform.localPosition.x ? -scale : scale, scale, scale);
		ChangeMotion(MotionType.None);
	}

	/// <summary>
	/// The toy is thrown: the watching animal runs after it.
	/// </summary>
	public void SetTouchVelocityToy(Vector3 toyPos) {
		toBowl = false;
		WalkTo(toyPos, RunSpeed);
	}
	#endregion

	#region Furniture
	FurnitureManager ItemAt(Vector3 pos) {
		var items = new List<FurnitureManager> { cageManager.bed, cageManager.wheel, cageManager.swing, cageManager.slide, cageManager.hurdle, cageManager.pool };
		foreach(FurnitureManager item in items) {
			if(item != null && item.gameObject.activeInHierarchy && Vector2.Distance(item.transform.localPosition, pos) <= ItemDistance) {
				return item;
			}
		}
		return null;
	}

	void StartItem(FurnitureManager item) {
		useItem = item;
		useTimer = UseTime;
		wheelTimer = 0;
		SetItemPos(item.transform.localPosition);
		bedSleepFlag = item == cageManager.bed;
		wheelFlag = item == cageManager.wheel;
		swingFlag = item == cageManager.swing;
		slideFlag = item == cageManager.slide;
		hurdleFlag = item == cageManager.hurdle;
		drinkWaterFlag = item == cageManager.pool;
		ChangeMotion(bedSleepFlag ? MotionType.Sleep : wheelFlag ? MotionType.Wheel : swingFlag ? MotionType.Swing
			: slideFlag ? MotionType.Slide : hurdleFlag ? MotionType.Hurdle : MotionType.Drink);
		cageManager.ChangeHurdleSprite();
		cageManager.ChangeSwingSprite();
	}

	/// <summary>
	/// On the wheel the animal keeps pushing it round; after a while it gets off and the wheel runs
	/// down.
	/// </summary>
	void UseItem() {
		if(wheelFlag) {
			wheelTimer -= Time.deltaTime;
			if(wheelTimer <= 0) {
				wheelTimer = WheelPushTime;
				cageManager.wheel.StartRotation(catSprite.transform.localScale.x < 0);
			}
		}
		useTimer -= Time.deltaTime;
		if(useTimer <= 0) {
			LeaveItem();
			ChangeMotion(MotionType.None);
		}
	}

	void LeaveItem() {
		if(useItem == null) {
			return;
		}
		if(swingFlag) {
			cageManager.swing.End();
		}
		if(wheelFlag) {
			cageManager.wheel.useFlag = false;
		}
		useItem = null;
		bedSleepFlag = wheelFlag = swingFlag = slideFlag = hurdleFlag = drinkWaterFlag = false;
		transform.localPosition += new Vector3(0, -ItemDistance, 0);
		CheckCollisionWall();
		cageManager.ChangeHurdleSprite();
		cageManager.ChangeSwingSprite();
	}

	/// <summary>
	/// The furniture the animal is on is moved, and the animal with it.
	/// </summary>
	public void SetItemPos(Vector3 movePos) {
		movePos.z = transform.localPosition.z;
		transform.localPosition = movePos;
	}
	#endregion

	/// <summary>
	/// The map's animal: one of those in the cage, picked at random.
	/// </summary>
	public void ChangeCatCage() {
		List<Tbl_User_Item> cats = CageManager.GetCageCatsShuffle((int)ORMAccess.UseFlagType.Cage1);
		if(cats.Count > 0) {
			scale = cats[0].state04 > 0 ? cats[0].state04 / 100f : 1f;
			ChangeAtlas(cats[0].item_id, cats[0].state03);
		}
	}
}
