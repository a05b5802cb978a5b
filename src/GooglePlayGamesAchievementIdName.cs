/*
 * Google Play Games achievement identifiers, one per milestone: 25 for stroking the animals and 10
 * for feeding them, each group in rising count order.
 */
using UnityEngine;
 
 	public enum GooglePlayGamesAchievementIdName
 	{
 		/// <summary>
 		/// Members take implicit values from 0, so the stroke milestones are 0 to 24 and the food
 		/// milestones 25 to 34. Inserting or reordering a member shifts the value of every member
 		/// after it.
 		/// </summary>
 		achievementPlease10StrokeTheanimals,
 		achievementPlease30StrokeTheanimals,
 		achievementPlease100StrokeTheanimals,
 		achievementPlease300StrokeTheanimals,
 		achievementPlease500StrokeTheanimals,
 		achievementPlease1000StrokeTheanimals,
 		achievementPlease1500StrokeTheanimals,
 		achievementPlease3000StrokeTheanimals,
 		achievementPlease5000StrokeTheanimals,
 		achievementPlease7500StrokeTheanimals,
 		achievementPlease10000StrokeTheanimals,
 		achievementPlease15000StrokeTheanimals,
 		achievementPlease25000StrokeTheanimals,
 		achievementPlease40000StrokeTheanimals,
 		achievementPlease60000StrokeTheanimals,
 		achievementPlease85000StrokeTheanimals,
 		achievementPlease115000StrokeTheanimals,
 		achievementPlease150000StrokeTheanimals,
 		achievementPlease200000StrokeTheanimals,
 		achievementPlease300000StrokeTheanimals,
 		achievementPlease400000StrokeTheanimals,
 		achievementPlease500000StrokeTheanimals,
 		achievementPlease1000000StrokeTheanimals,
 		achievementPlease1500000StrokeTheanimals,
 		achievementPlease3000000StrokeTheanimals,
 		/// <summary>
 		/// First food milestone, value 25.
 		/// </summary>
 		achievementPlease3GiveFoodToTheanimals,
 		achievementPlease10GiveFoodToTheanimals,
 		achievementPlease50GiveFoodToTheanimals,
 		achievementPlease100GiveFoodToTheanimals,
 		achievementPlease300GiveFoodToTheanimals,
 		achievementPlease1000GiveFoodToTheanimals,
 		achievementPlease2000GiveFoodToTheanimals,
 		achievementPlease5000GiveFoodToTheanimals,
 		achievementPlease10000GiveFoodToTheanimals,
 		achievementPlease30000GiveFoodToTheanimals,
 	}
