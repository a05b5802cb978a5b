/*
 * Routes every stage query and update to the right set of static stage stores and saved star
 * lists, based on the current static worldMode. SetWorld records the mode being left, sets
 * StageData.OldMapEventFlag and loads the stage-select scene, so the getters and setters below
 * then answer for the new mode. Star lists live on SaveData.instance. LoadStageData fills any
 * empty list from oRMAccess, and SaveStarData replaces a list and calls StageSave. Flags on
 * StageModeManager and StageData can override the mode-based answer in GetStageNumber,
 * GetStageNumberAsServer and GetStageData. InitDebugDevice compares Global.deviceId with a fixed
 * list and, on a match, sets every normal stage to one star.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldManager : MonoBehaviour
{
	/// <summary>
	/// The enum values are passed as ints to StageSave and oRMAccess.GetStageList, so renumbering a
	/// member changes which saved rows are read and written.
	/// </summary>
	public enum Mode
	{
		Normal = 0,
		Difficult = 1,
		Event1 = 2,
		Saturday_Sunday = 3,
		Monday = 4,
		Tuesday = 5,
		Wednesday = 6,
		Thursday = 7,
		Friday = 8,
		SelectStage = 9,
	}

	/// <summary>
	/// SetWorld sets this to the mode being left, and SetPrevWorld returns to it.
	/// </summary>
	public static Mode prevWorldMode = Mode.Normal;
	/// <summary>
	/// Picks which per-mode store the switch-based getters and setters read or write. It changes
	/// only through SetWorld.
	/// </summary>
	public static Mode worldMode = Mode.Normal;

	//デバッグ指定デバイス
	static readonly List<string> debugDeviceIdList = new List<string>
	{
		"000000000000001", "000000000000002","000000000000003",
		"000000000000004","000000000000005","000000000000006",
		"000000000000007","00:00:5e:00:53:01","000000000000008",
        "000000000000009","000000000000010"
	};
	/// <summary>
	/// Stays false until InitDebugDevice finds Global.deviceId in the list above by exact string
	/// match.
	/// </summary>
	public static bool DebugUser = false;

	// 一つ前のモードへ移行
	public static void SetPrevWorld()
	{
		// Because SetWorld stores the current mode as the previous one, repeated calls toggle
		// between two modes. For example, with worldMode Monday and prevWorldMode Normal, a call
		// leaves worldMode Normal and prevWorldMode Monday.
		SetWorld(prevWorldMode);
	}

	// ワールドモードセット
	public static void SetWorld(Mode mode)
	{
		//期間限定ステージのフラグ
		if (mode == WorldManager.Mode.Event1)
		{
			// SaveStarData and GetStageNumber read this flag. When it is false and NotUpdateFlag
			// is set, they skip saving or return 1 for every mode except Difficult.
			StageData.OldMapEventFlag = true;
		}
		else
		{
			StageData.OldMapEventFlag = false;
		}

		// The previous mode is captured before worldMode is overwritten. Calling with the mode
		// already active makes both fields equal, so SetPrevWorld then reloads the same mode.
		prevWorldMode = worldMode;
		worldMode = mode;
		// The scene loads only after both mode fields are set, so code in that scene sees the new
		// mode.
		SceneManager2.instance.Load("StageSelect000");
	}

	// 星数取得
	public static int getStageStarsNum()
	{
		int returnValue = 0;
		// Sums the saved star list of the current mode. For example, a list of [3, 2, 0] gives 5.
		switch (worldMode)
		{
			case Mode.Normal:
				for (int i = 0; i < SaveData.instance.data.stageStars.Count; i++)
				{
					returnValue += SaveData.instance.data.stageStars[i];
				}
				break;
			case Mode.Difficult:
				for (int i = 0; i < SaveData.instance.stageStarsData.difficult.Count; i++)
				{
					returnValue += SaveData.instance.stageStarsData.difficult[i];
				}
				break;
			case Mode.Saturday_Sunday:
				for (int i = 0; i < SaveData.instance.stageStarsData.saturday_sunday.Count; i++)
				{
					returnValue += SaveData.instance.stageStarsData.saturday_sunday[i];
				}
				break;
			case Mode.Monday:
				for (int i = 0; i < SaveData.instance.stageStarsData.monday.Count; i++)
				{
					returnValue += SaveData.instance.stageStarsData.monday[i];
				}
				break;

			case Mode.Tuesday:
				for (int i = 0; i < SaveData.instance.stageStarsData.tuesday.Count; i++)
				{
					returnValue += SaveData.instance.stageStarsData.tuesday[i];
				}
				break;
			case Mode.Wednesday:
				for (int i = 0; i < SaveData.instance.stageStarsData.wednesday.Count; i++)
				{
					returnValue += SaveData.instance.stageStarsData.wednesday[i];
				}
				break;
			case Mode.Thursday:
				for (int i = 0; i < SaveData.instance.stageStarsData.thursday.Count; i++)
				{
					returnValue += SaveData.instance.stageStarsData.thursday[i];
				}
				break;
			case Mode.Friday:
				for (int i = 0; i < SaveData.instance.stageStarsData.friday.Count; i++)
				{
					returnValue += SaveData.instance.stageStarsData.friday[i];
				}
				break;
		case Mode.Event1:
			for (int i = 0; i < SaveData.instance.stageStarsData.eventStage1.Count; i++)
				{
					returnValue += SaveData.instance.stageStarsData.eventStage1[i];
				}
				break;
			default:
				// SelectStage has no star list here, so it yields -1 rather than 0, which lets
				// callers tell "no data" apart from "no stars".
				returnValue = -1;
				break;

		}
		return returnValue;
	}

	// 星数指定取得
	public static int getStageStarsNum(Mode mode)
	{
		int returnValue = 0;
		// Works like the parameterless overload, but for the mode given instead of worldMode.
		// Neither overload changes any state.
		switch (mode)
		{
			case Mode.Normal:
				for (int i = 0; i < SaveData.instance.data.stageStars.Count; i++)
				{
					returnValue += SaveData.instance.data.stageStars[i];
				}
				break;
			case Mode.Difficult:
				for (int i = 0; i < SaveData.instance.stageStarsData.difficult.Count; i++)
				{
					returnValue += SaveData.instance.stageStarsData.difficult[i];
				}
				break;
			case Mode.Saturday_Sunday:
				for (int i = 0; i < SaveData.instance.stageStarsData.saturday_sunday.Count; i++)
				{
					returnValue += SaveData.instance.stageStarsData.saturday_sunday[i];
				}
				break;
			case Mode.Monday:
				for (int i = 0; i < SaveData.instance.stageStarsData.monday.Count; i++)
				{
					returnValue += SaveData.instance.stageStarsData.monday[i];
				}
				break;
			case Mode.Tuesday:
				for (int i = 0; i < SaveData.instance.stageStarsData.tuesday.Count; i++)
				{
					returnValue += SaveData.instance.stageStarsData.tuesday[i];
				}
				break;
			case Mode.Wednesday:
				for (int i = 0; i < SaveData.instance.stageStarsData.wednesday.Count; i++)
				{
					returnValue += SaveData.instance.stageStarsData.wednesday[i];
				}
				break;
			case Mode.Thursday:
				for (int i = 0; i < SaveData.instance.stageStarsData.thursday.Count; i++)
				{
					returnValue += SaveData.instance.stageStarsData.thursday[i];
				}
				break;
			case Mode.Friday:
				for (int i = 0; i < SaveData.instance.stageStarsData.friday.Count; i++)
				{
					returnValue += SaveData.instance.stageStarsData.friday[i];
				}
				break;
		case Mode.Event1:
			for (int i = 0; i < SaveData.instance.stageStarsData.eventStage1.Count; i++)
				{
					returnValue += SaveData.instance.stageStarsData.eventStage1[i];
				}
				break;
			default:
				returnValue = -1;
				break;

		}
		return returnValue;
	}

	// 通常ステージの星数取得
	public static int getStageStarsNumAll()
	{
		// Always reads the normal-stage list, whatever worldMode is. An empty list gives 0.
		int returnValue = 0;
		for (int i = 0; i < SaveData.instance.data.stageStars.Count; i++)
		{
			returnValue += SaveData.instance.data.stageStars[i];
		}

		return returnValue;
	}

	// 星数保存(StageSelect)
	public static bool SaveStarData(List<int> starDataTemp, int stageNumber, int starTotal)
	{
		// The skip path returns true, the same value as a real save. Callers therefore cannot tell
		// whether anything was written.
		if(StageData.NotUpdateFlag
		&& !StageData.OldMapEventFlag
		&& worldMode != WorldManager.Mode.Difficult )
		{
			return true;//更新しない
		}
		// A copy is kept: the caller's list may be the saved list that Clear() empties below.
		starDataTemp = new List<int>(starDataTemp);
		// Each case empties the old list, installs the copy and then persists it through StageSave
		// with the mode's int value, the stage number and the star total.
		switch (worldMode)
		{
			case Mode.Normal:
				// Clear empties the old list object itself, so any other reference to it, such as
				// one returned earlier by GetStageStars, also becomes empty.
				SaveData.instance.data.stageStars.Clear();
				SaveData.instance.data.stageStars = starDataTemp;
				SaveData.instance.StageSave((int)Mode.Normal, stageNumber, starTotal);
				return true;
			case Mode.Difficult:
				SaveData.instance.stageStarsData.difficult.Clear();
				SaveData.instance.stageStarsData.difficult = starDataTemp;
				SaveData.instance.StageSave((int)Mode.Difficult, stageNumber, starTotal);
				return true;
		case Mode.Event1:
			SaveData.instance.stageStarsData.eventStage1.Clear();
			SaveData.instance.stageStarsData.eventStage1 = starDataTemp;
			SaveData.instance.StageSave((int)Mode.Event1, stageNumber, starTotal);
			return true;
		case Mode.Saturday_Sunday:
			SaveData.instance.stageStarsData.saturday_sunday.Clear();
			SaveData.instance.stageStarsData.saturday_sunday = starDataTemp;
			SaveData.instance.StageSave((int)Mode.Saturday_Sunday, stageNumber, starTotal);
			return true;

		case Mode.Monday:
			SaveData.instance.stageStarsData.monday.Clear();
			SaveData.instance.stageStarsData.monday = starDataTemp;
			SaveData.instance.StageSave((int)Mode.Monday, stageNumber, starTotal);
			return true;

		case Mode.Tuesday:
			SaveData.instance.stageStarsData.tuesday.Clear();
			SaveData.instance.stageStarsData.tuesday = starDataTemp;
			SaveData.instance.StageSave((int)Mode.Tuesday, stageNumber, starTotal);
			return true;

		case Mode.Wednesday:
			SaveData.instance.stageStarsData.wednesday.Clear();
			SaveData.instance.stageStarsData.wednesday = starDataTemp;
			SaveData.instance.StageSave((int)Mode.Wednesday, stageNumber, starTotal);
			return true;

		case Mode.Thursday:
			SaveData.instance.stageStarsData.thursday.Clear();
			SaveData.instance.stageStarsData.thursday = starDataTemp;
			SaveData.instance.StageSave((int)Mode.Thursday, stageNumber, starTotal);
			return true;

		case Mode.Friday:
			SaveData.instance.stageStarsData.friday.Clear();
			SaveData.instance.stageStarsData.friday = starDataTemp;
			SaveData.instance.StageSave((int)Mode.Friday, stageNumber, starTotal);
			return true;
		}
		// Only SelectStage, or an int outside the enum, reaches here. Nothing is cleared or saved
		// on this path.
		return false;
	}

	// ステージスターデータをOrmからロード
	public static void LoadStageData()
	{
		// 通常ステージ
		List<Tbl_Stage> stageDataTemp = null;
		// The database is queried for every mode on each call, even when the saved list is already
		// filled and the result is discarded.
		stageDataTemp = SaveData.instance.oRMAccess.GetStageList((int)Mode.Normal);
		// A list is seeded only when it is empty. A list that already has entries keeps them and
		// is never merged with the database rows, so calling this again has no effect on filled
		// lists.
		if (SaveData.instance.data.stageStars.Count < 1)
		{
			for (int i = 0; i < stageDataTemp.Count; i++)
			{
				// Each row's Stage_Data is appended in the order GetStageList returns the rows, so
				// a list index matches the row position.
				SaveData.instance.data.stageStars.Add(stageDataTemp[i].Stage_Data);
			}
		}

		// 難問ステージ
		stageDataTemp = SaveData.instance.oRMAccess.GetStageList((int)Mode.Difficult);
		// The Difficult, Event1 and weekday lists live on stageStarsData, while the Normal list
		// lives on data. The same seed-if-empty rule holds for each of them.
		if (SaveData.instance.stageStarsData.difficult.Count < 1)
		{
			for (int i = 0; i < stageDataTemp.Count; i++)
			{
				SaveData.instance.stageStarsData.difficult.Add(stageDataTemp[i].Stage_Data);
			}
		}

		// 期間限定ステージ
		stageDataTemp = SaveData.instance.oRMAccess.GetStageList((int)Mode.Event1);
		if (SaveData.instance.stageStarsData.eventStage1.Count < 1)
		{
			for (int i = 0; i < stageDataTemp.Count; i++)
			{
				SaveData.instance.stageStarsData.eventStage1.Add(stageDataTemp[i].Stage_Data);
			}
		}

		// 休日ステージ
		stageDataTemp = SaveData.instance.oRMAccess.GetStageList((int)Mode.Saturday_Sunday);
		if (SaveData.instance.stageStarsData.saturday_sunday.Count < 1)
		{
			for (int i = 0; i < stageDataTemp.Count; i++)
			{
				SaveData.instance.stageStarsData.saturday_sunday.Add(stageDataTemp[i].Stage_Data);
			}
		}

		// 曜日ステージ１
		stageDataTemp = SaveData.instance.oRMAccess.GetStageList((int)Mode.Monday);
		if (SaveData.instance.stageStarsData.monday.Count < 1)
		{
			for (int i = 0; i < stageDataTemp.Count; i++)
			{
				SaveData.instance.stageStarsData.monday.Add(stageDataTemp[i].Stage_Data);
			}
		}

		// 曜日ステージ２
		stageDataTemp = SaveData.instance.oRMAccess.GetStageList((int)Mode.Tuesday);
		if (SaveData.instance.stageStarsData.tuesday.Count < 1)
		{
			for (int i = 0; i < stageDataTemp.Count; i++)
			{
				SaveData.instance.stageStarsData.tuesday.Add(stageDataTemp[i].Stage_Data);
			}
		}

		// 曜日ステージ３
		stageDataTemp = SaveData.instance.oRMAccess.GetStageList((int)Mode.Wednesday);
		if (SaveData.instance.stageStarsData.wednesday.Count < 1)
		{
			for (int i = 0; i < stageDataTemp.Count; i++)
			{
				SaveData.instance.stageStarsData.wednesday.Add(stageDataTemp[i].Stage_Data);
			}
		}

		// 曜日ステージ４
		stageDataTemp = SaveData.instance.oRMAccess.GetStageList((int)Mode.Thursday);
		if (SaveData.instance.stageStarsData.thursday.Count < 1)
		{
			for (int i = 0; i < stageDataTemp.Count; i++)
			{
				SaveData.instance.stageStarsData.thursday.Add(stageDataTemp[i].Stage_Data);
			}
		}

		// 曜日ステージ５
		stageDataTemp = SaveData.instance.oRMAccess.GetStageList((int)Mode.Friday);
		if (SaveData.instance.stageStarsData.friday.Count < 1)
		{
			for (int i = 0; i < stageDataTemp.Count; i++)
			{
				SaveData.instance.stageStarsData.friday.Add(stageDataTemp[i].Stage_Data);
			}
		}
	}

	// ワールドナンバー取得
	public static int GetWorldNumber()
	{
		// Each mode keeps its own world number in its own static class. SelectStage shares
		// selectStageNumber with the stage-number methods.
		switch (worldMode)
		{
			case Mode.Normal:
				return StageData.worldNumber;

			case Mode.Difficult:
				return DifficultStageData.worldNumber;

			case Mode.Saturday_Sunday:
				return SundayEventStageData.worldNumber;

			case Mode.Monday:
				return MondayEventStageData.worldNumber;

			case Mode.Tuesday:
				return TuesdayEventStageData.worldNumber;

			case Mode.Wednesday:
				return WednesdayEventStageData.worldNumber;

			case Mode.Thursday:
				return ThursdayEventStageData.worldNumber;

			case Mode.Friday:
				return FridayEventStageData.worldNumber;

			case Mode.Event1:
				return Event1StageData.worldNumber;

			case Mode.SelectStage:
				return StageData.selectStageNumber;
		}

		// Reached only for an int value outside the enum.
		return -1;
	}

	// ワールドナンバーセット
	public static void SetWorldNumber(int worldNumber)
	{
		// In SelectStage mode this writes selectStageNumber, the same field that SetStageNumber
		// writes and that GetWorldNumber and GetStageNumber read.
		switch (worldMode)
		{
			case Mode.Normal:
				StageData.worldNumber = worldNumber;
				break;

			case Mode.Difficult:
				DifficultStageData.worldNumber = worldNumber;
				break;

			case Mode.Saturday_Sunday:
				SundayEventStageData.worldNumber = worldNumber;
				break;

			case Mode.Monday:
				MondayEventStageData.worldNumber = worldNumber;
				break;

			case Mode.Tuesday:
				TuesdayEventStageData.worldNumber = worldNumber;
				break;

			case Mode.Wednesday:
				WednesdayEventStageData.worldNumber = worldNumber;
				break;

			case Mode.Thursday:
				ThursdayEventStageData.worldNumber = worldNumber;
				break;

			case Mode.Friday:
				FridayEventStageData.worldNumber = worldNumber;
				break;

			case Mode.Event1:
				Event1StageData.worldNumber = worldNumber;
				break;

			case Mode.SelectStage:
				StageData.selectStageNumber = worldNumber;
				break;
		}
	}

	// ステージナンバー取得
	public static int GetStageNumber()
	{
		//トライアルステージ更新しないため
		if(StageData.NotUpdateFlag
		&& !StageData.OldMapEventFlag
		&& worldMode != WorldManager.Mode.Difficult )
		{
			return 1;//更新しない
		}

		// Created, tried and selected stages and the endless event are a single stage, so their number is always 1.
		if(StageModeManager.CreateFlag
		|| StageModeManager.TryFlag
		|| StageModeManager.SelectFlag
		|| StageData.EndlessEventFlag)
		{
			return 1;
		}
		// Once the override flags above are clear, each mode returns its own stored stage number.
		// SelectStage returns the shared selectStageNumber.
		switch (worldMode)
		{
			case Mode.Normal:
				return StageData.stageNumber;

			case Mode.Difficult:
				return DifficultStageData.stageNumber;

			case Mode.Saturday_Sunday:
				return SundayEventStageData.stageNumber;

			case Mode.Monday:
				return MondayEventStageData.stageNumber;

			case Mode.Tuesday:
				return TuesdayEventStageData.stageNumber;

			case Mode.Wednesday:
				return WednesdayEventStageData.stageNumber;

			case Mode.Thursday:
				return ThursdayEventStageData.stageNumber;

			case Mode.Friday:
				return FridayEventStageData.stageNumber;

			case Mode.Event1:
				return Event1StageData.stageNumber;

			case Mode.SelectStage:
				return StageData.selectStageNumber;
		}

		return -1;
	}

	// サーバー用ステージナンバー取得
	public static int GetStageNumberAsServer()
	{
		// The endless event comes first and ignores worldMode. A weekly event is shifted by 1000,
		// so event id 5 is sent as 1005.
		if(StageData.EndlessEventFlag)
		{
			if(StageModeManager.WeeklyEvent)
			{
				return WeeklyEventRankingManager.EventId + 1000;
			}
			else
			{
				return EventRankingManager.EventId;
			}
		}

		// Each mode adds its own offset to the stage number: Difficult 2000, Monday to Friday 3000
		// to 7000, Saturday_Sunday 8000 and Event1 10000. For example, Tuesday stage 5 is sent as
		// 4005. Normal is sent unchanged.
		switch (worldMode)
		{
			case Mode.Normal:
				return StageData.stageNumber;

			case Mode.Difficult:
				return DifficultStageData.stageNumber + 2000;

			case Mode.Saturday_Sunday:
				return SundayEventStageData.stageNumber + 8000;

			case Mode.Monday:
				return MondayEventStageData.stageNumber + 3000;

			case Mode.Tuesday:
				return TuesdayEventStageData.stageNumber + 4000;

			case Mode.Wednesday:
				return WednesdayEventStageData.stageNumber + 5000;
			case Mode.Thursday:
				return ThursdayEventStageData.stageNumber + 6000;

			case Mode.Friday:
				return FridayEventStageData.stageNumber + 7000;

			case Mode.Event1:
				return Event1StageData.stageNumber + 10000;
		}

		// SelectStage has no case here, so it gets -1 unless the endless flag is set.
		return -1;
	}

	// ステージデータ取得ゲーム本編
	public static string[] GetStageData()//Masterのデータがなくなったためシャッフルいらない
	{
		// Checks run in a fixed order: endless event, then try, select and create, and only then
		// worldMode. When several flags are set, the earliest one wins.
		if(StageData.EndlessEventFlag)
		{
			return StageData.endlessEventStageData;
		}

		if(StageModeManager.TryFlag)
		{
			return StageData.TryStageData;
		}
		else if(StageModeManager.SelectFlag)
		{
			return StageData.SelectStageData;
		}
		else if(StageModeManager.CreateFlag)
		{
			return StageData.CreateEventStageData;
		}
		//通常はここ
		switch (worldMode) {
			case Mode.Normal:
				return StageData.data;

			case Mode.Difficult:
				return DifficultStageData.data;

			case Mode.Saturday_Sunday:
				return SundayEventStageData.data;

			case Mode.Monday:
				return MondayEventStageData.data;

			case Mode.Tuesday:
				return TuesdayEventStageData.data;

			case Mode.Wednesday:
				return WednesdayEventStageData.data;

			case Mode.Thursday:
				return ThursdayEventStageData.data;

			case Mode.Friday:
				return FridayEventStageData.data;

			case Mode.Event1:
				// Event1 reads GetEventData, while every other mode reads a data field.
				return Event1StageData.GetEventData;
		}
		// SelectStage with none of the flags set returns null. The indexed overload below would
		// then throw when it dereferences the result.
		return null;
	}

	// ステージデータ取得
	public static string GetStageData(int stageNumber, StageData.DataOffset offset)
	{
		// Stage data is one flat array in which each stage takes DataOffset.Total consecutive
		// entries. If Total were 4, stage 2 with an offset value of 1 would read index 2 * 4 + 1 =
		// 9. There is no bounds check, so an out-of-range stage number throws.
		return GetStageData()[stageNumber * (int)StageData.DataOffset.Total + (int)offset];
	}

	// ステージナンバーセット
	public static void SetStageNumber(int stageNumber)
	{
		// Writes the same per-mode fields that GetStageNumber and GetStageNumberAsServer read, so
		// the stage chosen here is the one later reported to the server.
		switch (worldMode)
		{
			case Mode.Normal:
				StageData.stageNumber = stageNumber;
				break;

			case Mode.Difficult:
				DifficultStageData.stageNumber = stageNumber;
				break;

			case Mode.Saturday_Sunday:
				SundayEventStageData.stageNumber = stageNumber;
				break;

			case Mode.Monday:
				MondayEventStageData.stageNumber = stageNumber;
				break;

			case Mode.Tuesday:
				TuesdayEventStageData.stageNumber = stageNumber;
				break;

			case Mode.Wednesday:
				WednesdayEventStageData.stageNumber = stageNumber;
				break;

			case Mode.Thursday:
				ThursdayEventStageData.stageNumber = stageNumber;
				break;

			case Mode.Friday:
				FridayEventStageData.stageNumber = stageNumber;
				break;

			case Mode.Event1:
				Event1StageData.stageNumber = stageNumber;
				break;

			case Mode.SelectStage:
				StageData.selectStageNumber = stageNumber;
				break;
		}
	}

	// ステージスターデータ取得
	public static List<int> GetStageStars()
	{
		// Returns the saved list object itself, not a copy, so a caller that changes it changes
		// the saved star data directly.
		switch (worldMode)
		{

			case Mode.Normal:
				return SaveData.instance.data.stageStars;

			case Mode.Difficult:
				return SaveData.instance.stageStarsData.difficult;

			case Mode.Saturday_Sunday:
				return SaveData.instance.stageStarsData.saturday_sunday;

			case Mode.Monday:
				return SaveData.instance.stageStarsData.monday;

			case Mode.Tuesday:
				return SaveData.instance.stageStarsData.tuesday;

			case Mode.Wednesday:
				return SaveData.instance.stageStarsData.wednesday;

			case Mode.Thursday:
				return SaveData.instance.stageStarsData.thursday;

			case Mode.Friday:
				return SaveData.instance.stageStarsData.friday;

			case Mode.Event1:
				return SaveData.instance.stageStarsData.eventStage1;

			case Mode.SelectStage:
				// SelectStage takes its stars from the database on each call. The result is not
				// one of the lists that SaveStarData replaces.
				return SaveData.instance.oRMAccess.GetStageStars();

		}
		return null;
	}

	// ステージスターデータ数取得
	public static int GetStageStarsCount()
	{
		// The count follows the same routing as GetStageStars. In SelectStage mode each call
		// queries oRMAccess again.
		switch (worldMode)
		{
			case Mode.Normal:
				return SaveData.instance.data.stageStars.Count;

			case Mode.Difficult:
				return SaveData.instance.stageStarsData.difficult.Count;

			case Mode.Saturday_Sunday:
				return SaveData.instance.stageStarsData.saturday_sunday.Count;

			case Mode.Monday:
				return SaveData.instance.stageStarsData.monday.Count;

			case Mode.Tuesday:
				return SaveData.instance.stageStarsData.tuesday.Count;

			case Mode.Wednesday:
				return SaveData.instance.stageStarsData.wednesday.Count;

			case Mode.Thursday:
				return SaveData.instance.stageStarsData.thursday.Count;

			case Mode.Friday:
				return SaveData.instance.stageStarsData.friday.Count;

			case Mode.Event1:
				return SaveData.instance.stageStarsData.eventStage1.Count;

			case Mode.SelectStage:
				return SaveData.instance.oRMAccess.GetStageStars().Count;
		}
		return -1;
	}

	// ステージスターデータ数取得(モード指定)
	public static int GetStageStarsCount(Mode mode)
	{
		// Unlike the parameterless overload, this one has no SelectStage case and returns -1 for
		// it.
		switch (mode)
		{
			case Mode.Normal:
				return SaveData.instance.data.stageStars.Count;

			case Mode.Difficult:
				return SaveData.instance.stageStarsData.difficult.Count;

			case Mode.Saturday_Sunday:
				return SaveData.instance.stageStarsData.saturday_sunday.Count;

			case Mode.Monday:
				return SaveData.instance.stageStarsData.monday.Count;

			case Mode.Tuesday:
				return SaveData.instance.stageStarsData.tuesday.Count;

			case Mode.Wednesday:
				return SaveData.instance.stageStarsData.wednesday.Count;

			case Mode.Thursday:
				return SaveData.instance.stageStarsData.thursday.Count;

			case Mode.Friday:
				return SaveData.instance.stageStarsData.friday.Count;

			case Mode.Event1:
				return SaveData.instance.stageStarsData.eventStage1.Count;
		}
		return -1;
	}

	// ステージのオブジェクト名取得
	public static string GetStageName()
	{
		// Returns a per-mode object name. SelectStage, or any value outside the enum, gets
		// "error".
		switch (worldMode)
		{

			case Mode.Normal:
				return "Stage";

			case Mode.Difficult:
				return "DifficultStage";

			case Mode.Saturday_Sunday:
				return "SundayEventStage";

			case Mode.Monday:
				return "MondayEventStage";

			case Mode.Tuesday:
				return "TuesdayEventStage";

			case Mode.Wednesday:
				return "WednesdayEventStage";

			case Mode.Thursday:
				return "ThursdayEventStage";

			case Mode.Friday:
				return "FridayEventStage";

			case Mode.Event1:
				return "EventStage";
		}
		return "error";
	}

	// ステージの総ステージ数取得
	public static int GetStageTotal()
	{
		// SelectStage asks oRMAccess for its maximum created-stage number. Every other mode
		// returns its static stageTotal.
		switch (worldMode)
		{

			case Mode.Normal:
				return StageData.stageTotal;

			case Mode.Difficult:
				return DifficultStageData.stageTotal;

			case Mode.Saturday_Sunday:
				return SundayEventStageData.stageTotal;

			case Mode.Monday:
				return MondayEventStageData.stageTotal;

			case Mode.Tuesday:
				return TuesdayEventStageData.stageTotal;

			case Mode.Wednesday:
				return WednesdayEventStageData.stageTotal;

			case Mode.Thursday:
				return ThursdayEventStageData.stageTotal;

			case Mode.Friday:
				return FridayEventStageData.stageTotal;

			case Mode.Event1:
				return Event1StageData.stageTotal;

			case Mode.SelectStage:
				return SaveData.instance.oRMAccess.GetStarStageCreateMaxNo();
		}
		return -1;
	}

	// 背景スプライト取得
	public static string GetBackgroundSpriteName()
	{
		// Every listed mode returns the same sprite. SelectStage falls through to an empty string.
		switch (worldMode)
		{
			case Mode.Normal:
				return "bg_3";

			case Mode.Difficult:
				return "bg_3";

			case Mode.Saturday_Sunday:
				return "bg_3";

			case Mode.Monday:
				return "bg_3";

			case Mode.Tuesday:
				return "bg_3";

			case Mode.Wednesday:
				return "bg_3";

			case Mode.Thursday:
				return "bg_3";

			case Mode.Friday:
				return "bg_3";

			case Mode.Event1:
				return "bg_3";
		}
		return string.Empty;
	}

	//ステージセレクト設定
	public static void SetStageSelect()
	{
		// Sets each stage number to the last index of its star list. An empty list gives -1. Only
		// Normal, Difficult and Event1 are set here, and the weekday stage numbers are left
		// unchanged.
		StageData.stageNumber = SaveData.instance.data.stageStars.Count - 1;
		DifficultStageData.stageNumber = SaveData.instance.stageStarsData.difficult.Count - 1;
		Event1StageData.stageNumber = SaveData.instance.stageStarsData.eventStage1.Count - 1;
	}

	//デバイスチェックして、条件が合えば開発者モードに
	public static void InitDebugDevice()
	{
		// DebugUser is reset first, so a later call with a device id that does not match turns
		// debug mode back off.
		DebugUser = false;
		for (int i = 0,imax = debugDeviceIdList.Count; i < imax ; i++ )
		{
			// Uses exact, case-sensitive string equality and stops at the first match.
			if(debugDeviceIdList[i] == Global.deviceId)
			{
				DebugUser = true;
				break;
			}
		}
		if(DebugUser)
		{
			//全ステージクリア状態
			SaveData.instance.data.stageStars.Clear();
			// The old list is cleared before a fresh one replaces it, so any earlier reference to
			// the old list is left empty.
			SaveData.instance.data.stageStars = new List<int>();
			// Adds one entry per normal stage, each set to 1. For example, a stageTotal of 3 gives
			// [1, 1, 1]. Any earlier star values are lost and are not restored when DebugUser
			// later turns false.
			for (int i = 1; i <= StageData.stageTotal; ++i)
			{
				SaveData.instance.data.stageStars.Add(1);
			}
			//全ロック解除
			SaveData.instance.data.playLockStage = 10000;
			// Along with playLockStage, this is set to a fixed value on the in-memory save only.
			// Nothing here calls StageSave.
			SaveData.instance.data.chancePoint = 1000;

		}
	}
}
