using UnityEngine;

/// <summary>
/// The cage's achievements, shown by Google Play Games (CageManager.ShowAchievementsUI).
/// </summary>
public class AchieveManager : MonoBehaviour {
}
