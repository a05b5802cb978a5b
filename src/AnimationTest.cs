/*
 * Debug driver for five cat Animator objects. Holding I, W, S or E makes one pose object visible
 * and hides others, and S and E also fire the Sleep or Eat trigger on the diagonal cat.
 */
using UnityEngine;

public class AnimationTest : MonoBehaviour
{

    public Animator catStand;
    public Animator catdiagonal;
    public Animator catFront;
    public Animator catSide;
    public Animator catStandUp;

    /// <summary>
    /// Animator parameter hashes are filled in Start so parameters can be set by int instead of by
    /// string.
    /// </summary>
    public int eatId;
    public int SleeId;
    public int GetupId;

    public Animation catAnimation;
    // Use this for initialization
    void Start()
    {

        this.eatId = Animator.StringToHash("Eat");
        this.SleeId = Animator.StringToHash("Sleep");
        this.GetupId = Animator.StringToHash("Getup");
    }

    // Update is called once per frame
    void Update()
    {

        // Keys are tested in the order I, W, S, E, so when several are held only the first one
        // acts. GetKey is true on every frame the key is down, so a trigger is set again on each
        // of those frames.
        if (Input.GetKey(KeyCode.I))
        {
            catStand.gameObject.SetActive(true);
            catdiagonal.gameObject.SetActive(false);
            catFront.gameObject.SetActive(false);
            catSide.gameObject.SetActive(false);
            catStandUp.gameObject.SetActive(false);

        }
        else if (Input.GetKey(KeyCode.W))
        {
            catStand.gameObject.SetActive(false);
            catdiagonal.gameObject.SetActive(true);
            catFront.gameObject.SetActive(false);
            catSide.gameObject.SetActive(false);
            catStandUp.gameObject.SetActive(false);

        }
        else if (Input.GetKey(KeyCode.S))
        {
            // Unlike the I, W and E branches, this one leaves catStandUp as it was.
            catStand.gameObject.SetActive(false);
			catdiagonal.gameObject.SetActive(true);
			catFront.gameObject.SetActive(false);
            catSide.gameObject.SetActive(false);
            catdiagonal.SetTrigger("Sleep");

        }
        else if (Input.GetKey(KeyCode.E))
        {
            catStand.gameObject.SetActive(false);
			catdiagonal.gameObject.SetActive(true);
			catFront.gameObject.SetActive(false);
            catSide.gameObject.SetActive(false);
            catStandUp.gameObject.SetActive(false);
			// Clears the Sleep bool through the hash from Start before firing Eat.
			catdiagonal.SetBool(SleeId,false);
			catdiagonal.SetTrigger("Eat");
        }
        else if (Input.GetKey(KeyCode.J))
        {

        }
    }
}
