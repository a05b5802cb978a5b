/*
 * When DiamondShop.BannerDisp is false, moves this object to newPosition, zeroes the balance
 * object's local position and sets success; in every case it then calls MainManager's banner
 * check.
 */
using UnityEngine;

public class BannerAdBalance : MonoBehaviour
{
    public Vector3 newPosition;

    public GameObject iPhoneBalanceObject;

    public bool success;

    [HideInInspector]
    public Vector3 differencePos;

    // Use this for initialization
    void Start ()
    {
        if (!DiamondShop.BannerDisp)
        {
            if (iPhoneBalanceObject != null)
            {
                iPhoneBalanceObject.transform.localPosition = Vector3.zero;
            }
            // Taken before the move, so it holds the shift applied: (0,-50,0) from (0,0,0) gives
            // (0,-50,0).
            differencePos = newPosition - this.gameObject.transform.localPosition;

            this.gameObject.transform.localPosition = newPosition;

            success = true;
        }

        MainManager.instance.SetBannerAdCheck();
    }
}
