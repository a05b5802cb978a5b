using UnityEngine;

public class Score : MonoBehaviour {
	public UILabel numberLabel;			//数値のラベル
	
	public int currentValue;
	private float workValue;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Closes half the remaining gap each frame, e.g. 0 to 100 shows 50, 75, 87.
		workValue += ( currentValue - workValue ) * 0.5f;
		
		// Snaps once within 1, since halving alone never quite reaches the target.
		if ( currentValue - 1 <= workValue ) {
			workValue = currentValue;
		}
		
		numberLabel.text = ((int)workValue).ToString();
	}
}
