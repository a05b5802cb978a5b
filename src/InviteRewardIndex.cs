/*
 * Holds the label and icon references for one invite reward entry.
 */
using UnityEngine;

public class InviteRewardIndex : MonoBehaviour
{
	public UILabel getCountLabel = null;
	public UILabel getRankLabel = null;
	public UILabel itemNameLabel = null;

	public UILabel clearLabel = null;
	public UISprite icon = null;
}
