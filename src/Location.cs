/*
 * Row type for a named location keyed by LocationID; the constructor starts AdjacentLocations as
 * an empty list, so it is never null after construction.
 */
using System.Collections.Generic;
using SimpleSQL;

public class Location {
	[PrimaryKey]
	public int LocationID { get; set; }
	public string LocationName { get; set; }

	public List<Location> AdjacentLocations { get; set; }

	public Location() {
		AdjacentLocations = new List<Location>();
	}
}
