/*
 * Collectible worth 10 points. Touching the EatRange collider makes it fly toward the character,
 * and once close it hides itself and adds to RunGameManager.score. GroundBase.Change resets and
 * shows it again.
 */
using UnityEngine;

public class ScoreItem : MonoBehaviour
{
    public Transform charactor;

    public Vector3 InitialPosition;

    public RunGameManager rungameManager;

	private bool eatFlag = false;

    // Use this for initialization
    void Start ()
    {
        
    }
    
    // Update is called once per frame
    void Update ()
    {
		if (this.eatFlag)
		{
			//吸い寄せ
			gameObject.transform.position += (this.charactor.position - this.transform.position) / 0.1f * Time.deltaTime;

			if (Vector3.Distance(this.charactor.position, this.transform.position) < 0.1f)
			{
				gameObject.SetActive(false);
				this.eatFlag = false;
				this.rungameManager.score += 10;
            }
		}
    }

    void OnCollisionEnter(Collision collision)
    {

        if (collision.gameObject.name == "EatRange")
        {
			this.eatFlag = true;
		}
    }
}
