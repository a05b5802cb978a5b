/*
 * Obstacle placed on ground segments by GroundBase. Each frame, Update changes its look or motion
 * according to its mode, mostly from how far it lies ahead of the character. Touching the
 * character ends the run in every mode except Bear.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{

	public enum Mode
	{
		Bear,
		Mole,
		Chestnut,
		Birds,
	}

	public UISprite sprite;

	public Mode mode;

	public Charactor charactorManager;

	public Rigidbody rigidbody;

    // Use this for initialization
    void Start ()
    {
        
    }
    
    // Update is called once per frame
    void Update ()
    {
		if (this.mode == Mode.Mole)
		{
			// Moles surface by horizontal distance ahead of the character: over 1.1 hidden, over
			// 0.8 first frame, over 0.5 second, over 0.2 third. At 0.2 or less the last frame set
			// stays.
			if (this.transform.position.x - charactorManager.transform.position.x > 1.1f)
			{
				this.sprite.enabled = false;

			}
			else if (this.transform.position.x - charactorManager.transform.position.x > 0.8f)
			{
				this.sprite.enabled = true;
				this.sprite.spriteName = "run_gimmick_2_1";
				this.sprite.width = 67;
				this.sprite.height = 110;
				// The collider is sized from the 67 by 110 frame before the drawn width is widened
				// to 110.
				this.sprite.ResizeCollider();

				this.sprite.width = 110;
            }
			else if (this.transform.position.x - charactorManager.transform.position.x > 0.5f)
			{
				this.sprite.enabled = true;
				this.sprite.spriteName = "run_gimmick_2_2";
			}
			else if (this.transform.position.x - charactorManager.transform.position.x > 0.2f)
			{
				this.sprite.enabled = true;
				this.sprite.spriteName = "run_gimmick_2_3";
			}

		}	
		else if (this.mode == Mode.Bear)
		{
			this.sprite.enabled = true;
			this.sprite.spriteName = "run_gimmick_1";
			this.sprite.width = 140;
            this.sprite.height = 102;
			this.sprite.ResizeCollider();
		}
		else if(this.mode == Mode.Chestnut)
		{
			// Gravity is on while the nut is more than 0.7 ahead of the character and off once it
			// is closer.
			if(this.transform.position.x - charactorManager.transform.position.x > 0.7f)
			{
				this.rigidbody.useGravity = true;
			}
			else
			{
				this.rigidbody.useGravity = false;
			}
		}
		else if(this.mode == Mode.Birds)
		{
			// Flies left at 50 local units per second, independent of ground scrolling.
			this.transform.localPosition += Vector3.left * Time.deltaTime * 50;

		}
    }

	void OnCollisionEnter(Collision collision)
	{
		
		if (collision.gameObject.name == "HumsterRoot") 
		{
			if(this.mode == Mode.Mole || this.mode == Mode.Birds || this.mode == Mode.Chestnut)
			{
				RunGameManager.mode = RunGameManager.Mode.GameOver;
				charactorManager.GameOver();
				Debug.Log("GameOver");

			}
        }
	}
}
