/*
 * Holds the bowl, bed, pool and slide managers for one cage.
 */
using UnityEngine;

public class CageItem : MonoBehaviour {
	public BowlManager bowl;
	public BedManager bed;
	public FurnitureManager pool;
	public FurnitureManager slide;
}
