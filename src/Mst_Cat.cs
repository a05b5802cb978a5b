/// <summary>
/// One row per animal, id = catNo = image_id (1-33).
/// </summary>
public class Mst_Cat {
	public int id { get; set; }
	public int stage_no { get; set; }
	public int image_id { get; set; }
	public string description { get; set; }
	public string description_en { get; set; }
	public int need_stroke { get; set; }
	public int need_eat { get; set; }
	public int skill_id { get; set; }
	public int skill_score_id { get; set; }
	public int skill_value { get; set; }
}
