using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The puzzle board (minimal until the puzzle stage comes): the start items and the blocks chosen for
/// the next stage.
/// </summary>
public class BlockManager : MonoBehaviour {
	public enum Type {
		SameColorRelease,
		Bomb,
		CrossRelease,
		AddTime,
		Slow,
		AutoReleaseCrossRelease,
		Total,
	}

	public static List<Type> startCreateBlocks = new List<Type>();
}
