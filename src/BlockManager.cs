using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The puzzle board. blocks[y, x] are rows 1-9 of the stage's Blocks string, marks as
/// CreateBlock.ModeString: 0-2 a block on no, a one- or a two-life plate, d-f a rock on the same
/// plates (only special blocks and the hammer break it), x an obstacle (a run released beside it
/// breaks it), & a caged block (a run released through it breaks the cage, the block stays), a a pad
/// (no colour; it leaves the board at the bottom row); other marks play as plain blocks.
/// Swapping two neighbours into a run of three or more of one colour releases it; the blocks above
/// fall, new ones come in from the top, and each further release of the chain is one combo more.
/// </summary>
public class BlockManager : MonoBehaviour {
	// Before Total: the items the ready window offers; after it, the line blocks made on the board.
	public enum Type {
		SameColorRelease,
		Bomb,
		CrossRelease,
		AddTime,
		Slow,
		AutoReleaseCrossRelease,
		Total,
		VerticalRelease,
		HorizontalRelease,
	}

	public class BlockAttribute {
		public bool clearBlockFlag;	// the pad to drop to the bottom (mark 'a')
		public bool enemyFlag;
	}

	public static List<Type> startCreateBlocks = new List<Type>();

	public Block blockBase;
	public UISprite hintMark;
	public List<LockDoor> lockDoorList;
	public int blockTotalX = 9;
	public int blockTotalY = 9;
	public float blockOffset = 52f;
	public int blockScore = 20;
	public float stepTime = 0.15f;	// a swap, a release, a fall
	public float hintTime = 5f;

	[NonSerialized] public Block[,] blocks;
	[NonSerialized] public Block hintBlockA;
	[NonSerialized] public Block hintBlockB;
	public BlockAttribute[] blockAttributeList;
	public bool stopFlag;
	public bool hammerFlag;	// the next pressed block is broken
	public bool moving;
	public int comboCount;
	public int releaseScore;
	public int releaseTotal;
	public List<Action> blockReleaseFuncs = new List<Action>();
	public List<CallMethod> judgeTimingCallMethodList = new List<CallMethod>();
	public List<CallMethod> comboFinishCallMethodList = new List<CallMethod>();
	public List<CallMethod> swapSuccessCallMethodList = new List<CallMethod>();

	int colorTotal;
	Block caught;
	float idleTime;

	// Builds the board of the stage in play, with no run on it.
	public void Init() {
		int stage = WorldManager.GetStageNumber() - 1;
		colorTotal = int.Parse(WorldManager.GetStageData(stage, StageData.DataOffset.BlockColorTotal));
		string marks = WorldManager.GetStageData(stage, StageData.DataOffset.Blocks);
		blockAttributeList = new BlockAttribute[CreateBlock.ModeString.Length];
		for(int i = 0; i < blockAttributeList.Length; i++) {
			blockAttributeList[i] = new BlockAttribute { clearBlockFlag = CreateBlock.ModeString[i] == "a" };
		}
		blocks = new Block[blockTotalY, blockTotalX];
		for(int y = 0; y < blockTotalY; y++) {
			for(int x = 0; x < blockTotalX; x++) {
				Block b = Instantiate(blockBase.gameObject).GetComponent<Block>();
				b.transform.parent = blockBase.transform.parent;
				b.transform.localPosition = blockBase.transform.localPosition + new Vector3(x * blockOffset, -y * blockOffset, 0f);
				b.name = "Block" + y + "_" + x;
				b.x = x;
				b.y = y;
				blocks[y, x] = b;
				int type = Math.Max(0, Array.IndexOf(CreateBlock.ModeString, marks[(y + 1) * blockTotalX + x].ToString()));
				b.plateLife = type < 12 ? type % 3 : 0;
				Set(b, type, type >= 9 && type <= 11 || type == 14 || type == 23 ? -1 : NewColor(x, y), Type.Total);
			}
		}
		blockBase.gameObject.SetActive(false);
		hintMark.gameObject.SetActive(false);
		if(FindMove() == null) {
			Shuffle();
		}
	}

	void Update() {
		if(blocks == null || moving || stopFlag) {
			idleTime = 0f;
			return;
		}
		idleTime += Time.deltaTime;
		if(idleTime < hintTime) {
			return;
		}
		if(hintBlockA == null) {
			Block[] move = FindMove();
			hintBlockA = move[0];
			hintBlockB = move[1];
		}
		hintMark.gameObject.SetActive(true);
		hintMark.transform.localPosition = (hintBlockA.transform.localPosition + hintBlockB.transform.localPosition) / 2f;
	}

	// A press: with the hammer, breaks the block (a locked one too); else a caught neighbour swaps with it.
	public void Catch(Block block) {
		if(stopFlag || moving || (!hammerFlag && !block.catchForgive)) {
			return;
		}
		if(!hammerFlag && (caught == null || Mathf.Abs(caught.x - block.x) + Mathf.Abs(caught.y - block.y) != 1)) {
			caught = block;
			return;
		}
		bool guided = (caught == hintBlockA && block == hintBlockB) || (caught == hintBlockB && block == hintBlockA);
		idleTime = 0f;
		hintBlockA = hintBlockB = null;
		hintMark.gameObject.SetActive(false);
		if(hammerFlag) {
			hammerFlag = false;
			StartCoroutine(Chain(new HashSet<Block> { block }));
		} else {
			StartCoroutine(Swap(caught, block, guided));
		}
		caught = null;
	}

	// A special block in place of a random plain block (an item chosen before the stage).
	public void PutSpecial(Type special) {
		Block b;
		do {
			b = blocks[UnityEngine.Random.Range(0, blockTotalY), UnityEngine.Random.Range(0, blockTotalX)];
		} while(b.color < 0 || b.special != Type.Total);
		Set(b, b.type, special == Type.SameColorRelease ? -1 : b.color, special);
	}

	// New colours for the plain blocks, until no run is on the board and a move is.
	public void Shuffle() {
		do {
			foreach(Block b in blocks) {
				if(b.color >= 0 && b.special == Type.Total) {
					Set(b, b.type, NewColor(b.x, b.y), b.special);
				}
			}
		} while(FindMove() == null || Array.Exists(Cells(), InRun));
	}

	// Opens the doors of that kind whose value is reached (block: the one that broke it, null for the score).
	public void BreakDoor(object block, int value, LockDoor.LockType type) {
		foreach(LockDoor door in lockDoorList) {
			if(door.lockType == type && value >= door.openValue) {
				door.gameObject.SetActive(false);
			}
		}
	}

	IEnumerator Swap(Block a, Block b, bool guided) {
		moving = true;
		Exchange(a, b);
		yield return Wait();
		HashSet<Block> release = Judge(a, b);
		if(release.Count == 0 && guided) {
			MakeRun(a, b);
			release = Judge(a, b);
		}
		// A rainbow takes the colour it was swapped with; two special blocks both go off.
		if(SpecialSwap(a, b)) {
			int color = a.color;
			if(a.special == Type.SameColorRelease) {
				a.color = b.color;
			}
			if(b.special == Type.SameColorRelease) {
				b.color = color;
			}
			release.Add(a);
			release.Add(b);
		}
		if(release.Count == 0) {
			Exchange(a, b);
			yield return Wait();
			moving = false;
			yield break;
		}
		Call(swapSuccessCallMethodList);
		yield return Chain(release);
	}

	IEnumerator Chain(HashSet<Block> release) {
		moving = true;
		while(release.Count > 0) {
			Call(judgeTimingCallMethodList);
			Release(release);
			yield return Wait();
			releaseTotal = 0;
			Fall();
			yield return Wait();
			release = Judge(null, null);
		}
		comboCount = 0;
		Call(comboFinishCallMethodList);
		if(FindMove() == null) {
			Shuffle();
		}
		moving = false;
	}

	// The stop holds the board where it is.
	IEnumerator Wait() {
		for(float time = 0f; time < stepTime; ) {
			if(!stopFlag) {
				time += Time.deltaTime;
			}
			yield return null;
		}
	}

	// The runs of three or more of one colour. Five in a run leave a rainbow, a block in a row run
	// and a column run a bomb, four in a row a block that releases its column, four in a column one
	// that releases its row; the new block stays at the moved block when that is in the run. The pads
	// in the bottom row go too.
	HashSet<Block> Judge(Block a, Block b) {
		var release = new HashSet<Block>(Array.FindAll(Cells(), c => c.y == blockTotalY - 1 && blockAttributeList[c.type].clearBlockFlag));
		var made = new Dictionary<Block, Type>();
		var inRow = new HashSet<Block>();
		for(int column = 0; column < 2; column++) {
			int lines = column == 0 ? blockTotalY : blockTotalX;
			int length = column == 0 ? blockTotalX : blockTotalY;
			for(int line = 0; line < lines; line++) {
				var run = new List<Block>();
				for(int i = 0; i <= length; i++) {
					Block next = i < length ? (column == 0 ? blocks[line, i] : blocks[i, line]) : null;
					if(next != null && run.Count > 0 && next.color >= 0 && next.color == run[0].color) {
						run.Add(next);
						continue;
					}
					if(run.Count >= 3) {
						release.UnionWith(run);
						Block at = run.Contains(a) ? a : run.Contains(b) ? b : run[0];
						Block cross = column == 1 ? run.Find(inRow.Contains) : null;
						if(cross != null) {
							made[cross] = Type.Bomb;
						} else if(run.Count >= 5) {
							made[at] = Type.SameColorRelease;
						} else if(run.Count == 4) {
							made[at] = column == 0 ? Type.VerticalRelease : Type.HorizontalRelease;
						}
						if(column == 0) {
							inRow.UnionWith(run);
						}
					}
					run.Clear();
					run.Add(next);
				}
			}
		}
		foreach(KeyValuePair<Block, Type> m in made) {
			if(m.Key.special == Type.Total) {
				release.Remove(m.Key);
				Set(m.Key, m.Key.type, m.Value == Type.SameColorRelease ? -1 : m.Key.color, m.Value);
			}
		}
		return release;
	}

	// The swap a tutorial points at (its hint) always makes a run: two blocks beside a moved one take
	// its colour.
	void MakeRun(Block a, Block b) {
		foreach(Block c in new[] { b, a }) {
			for(int d = 0; d < 4 && c.color >= 0; d++) {
				int dx = d < 2 ? d * 2 - 1 : 0, dy = d < 2 ? 0 : d * 2 - 5;
				int x = c.x + dx * 2, y = c.y + dy * 2;
				if(x < 0 || y < 0 || x >= blockTotalX || y >= blockTotalY) {
					continue;
				}
				Block p = blocks[c.y + dy, c.x + dx], q = blocks[y, x];
				if(p != a && p != b && q != a && q != b && p.color >= 0 && q.color >= 0) {
					Set(p, p.type, c.color, p.special);
					Set(q, q.type, c.color, q.special);
					return;
				}
			}
		}
	}

	// Releases the blocks, what the special blocks among them reach but a pad, and the obstacles beside a
	// released block of a colour; a plate under each loses a life, a cage breaks and its block stays.
	void Release(HashSet<Block> release) {
		var fired = new Queue<Block>(release);
		while(fired.Count > 0) {
			Block b = fired.Dequeue();
			if(b.special == Type.SameColorRelease && b.color < 0) {
				b.color = UnityEngine.Random.Range(0, colorTotal);
			}
			foreach(Block c in blocks) {
				if(Reach(b, c) && !blockAttributeList[c.type].clearBlockFlag && release.Add(c)) {
					fired.Enqueue(c);
				}
			}
		}
		foreach(Block c in blocks) {
			if(c.type == 14 && Array.Exists(Cells(), b => b.color >= 0 && release.Contains(b) && Mathf.Abs(b.x - c.x) + Mathf.Abs(b.y - c.y) == 1)) {
				release.Add(c);
			}
		}
		foreach(Block b in release) {
			b.released = b.type != 17;
			if(b.plateLife > 0) {
				b.plateLife--;
			}
			if(b.type == 17) {
				b.type = 0;
			}
			b.Show();
		}
		comboCount++;
		releaseTotal = release.Count;
		releaseScore = blockScore * release.Count;
		foreach(Action func in blockReleaseFuncs.ToArray()) {
			func();
		}
	}

	bool Reach(Block b, Block c) {
		switch(b.special) {
		case Type.SameColorRelease: return c.color == b.color;
		case Type.Bomb: return Mathf.Abs(c.x - b.x) <= 1 && Mathf.Abs(c.y - b.y) <= 1;
		case Type.CrossRelease: return c.x == b.x || c.y == b.y;
		case Type.VerticalRelease: return c.x == b.x;
		case Type.HorizontalRelease: return c.y == b.y;
		}
		return false;
	}

	// Blocks fall into the released places and new ones come in from the top.
	void Fall() {
		for(int x = 0; x < blockTotalX; x++) {
			int to = blockTotalY - 1;
			for(int y = blockTotalY - 1; y >= 0; y--) {
				Block b = blocks[y, x];
				if(!b.released) {
					Set(blocks[to--, x], b.type, b.color, b.special);
				}
			}
			for(; to >= 0; to--) {
				Set(blocks[to, x], 0, UnityEngine.Random.Range(0, colorTotal), Type.Total);
			}
		}
	}

	// A swap of two neighbours that makes a run or sets off special blocks, or null.
	Block[] FindMove() {
		foreach(Block a in blocks) {
			Block[] next = { a.x + 1 < blockTotalX ? blocks[a.y, a.x + 1] : null, a.y + 1 < blockTotalY ? blocks[a.y + 1, a.x] : null };
			foreach(Block b in next) {
				if(b == null) {
					continue;
				}
				int color = a.color;
				a.color = b.color;
				b.color = color;
				bool run = InRun(a) || InRun(b);
				b.color = a.color;
				a.color = color;
				if(run || SpecialSwap(a, b)) {
					return new Block[] { a, b };
				}
			}
		}
		return null;
	}

	bool SpecialSwap(Block a, Block b) {
		return a.special == Type.SameColorRelease || b.special == Type.SameColorRelease || (a.special != Type.Total && b.special != Type.Total);
	}

	bool InRun(Block b) {
		return b.color >= 0 && (Same(b, 1, 0) + Same(b, -1, 0) >= 2 || Same(b, 0, 1) + Same(b, 0, -1) >= 2);
	}

	// How many blocks of b's colour follow it in that direction.
	int Same(Block b, int dx, int dy) {
		int n = 0;
		for(int x = b.x + dx, y = b.y + dy; x >= 0 && y >= 0 && x < blockTotalX && y < blockTotalY && blocks[y, x].color == b.color; x += dx, y += dy) {
			n++;
		}
		return n;
	}

	Block[] Cells() {
		var cells = new List<Block>();
		foreach(Block b in blocks) {
			cells.Add(b);
		}
		return cells.ToArray();
	}

	// A colour that makes no run with the two blocks before it in its row and in its column.
	int NewColor(int x, int y) {
		int color;
		do {
			color = UnityEngine.Random.Range(0, colorTotal);
		} while((x >= 2 && blocks[y, x - 1].color == color && blocks[y, x - 2].color == color)
			|| (y >= 2 && blocks[y - 1, x].color == color && blocks[y - 2, x].color == color));
		return color;
	}

	void Set(Block b, int type, int color, Type special) {
		b.type = type;
		b.color = color;
		b.special = special;
		b.released = false;
		b.Show();
	}

	void Exchange(Block a, Block b) {
		int type = a.type, color = a.color;
		Type special = a.special;
		Set(a, b.type, b.color, b.special);
		Set(b, type, color, special);
	}

	static void Call(List<CallMethod> list) {
		foreach(CallMethod method in list.ToArray()) {
			method.Call();
		}
	}
}
