/*
 * Wraps a SimpleSQL database in a Unity component that lives across scene loads. Each public
 * method builds one or two SQL statements, runs them through dbManager and maps the rows into
 * table classes. When dbManager is unset, every method returns a neutral value without touching
 * the database: an empty object or list, null, -1, 0 or false. Player items in Tbl_User_Item are
 * found by category_id, item_id and state03, where state03 holds the identity number, and the
 * enums below supply the numbers stored in those columns. Created-stage progress shares Tbl_Stage
 * under Game_Mode 100, while created-stage content lives in Tbl_Create_Stage, whose schema Awake
 * upgrades by a version number kept in PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleSQL;

public class ORMAccess : MonoBehaviour 
{
	#region User Item CategoryType

	/// <summary>
	/// Each value is written to category_id as its integer, starting at Cat = 1 and counting up by
	/// one, so Head, Clothes and Face are 15, 16 and 17, the range GetEquipAccesoryList selects.
	/// </summary>
	public enum CategoryType
	{
		Cat = 1,
		Bed,
		Bowl,
		Pool,
		Ground,
		Toy,
		Food,
		BackGround,
		Fence,
		Hurdle,
		Decoration,
		Wheel,
		Slide,
		Swing,
		Head,
		Clothes,
		Face,
		Max
	};
	
	#endregion

	#region User Cat UseFlagType

	/// <summary>
	/// Stored as use_flag. Negative values are states; zero and above are cage slots
	/// starting at Cage1 = 0.
	/// </summary>
	public enum UseFlagType
	{
		Sell = -5,
		CouplingEnd = -4,
		Coupling = -3,
		Waiting = -2,
		Get = -1, 
		Cage1 = 0
	};
	
	#endregion

	#region State05Type

	/// <summary>
	/// Written to the state05 column by the UpdateDataItem overload that takes a State05Type and by
	/// UpdatePosition. Other methods store plain integers in the same column, such as restTime in
	/// UpdateRestTime.
	/// </summary>
	public enum State05Type
	{
		NotUse = 0,
		Use = 1,
		LastUse = 2
	};
	
	#endregion

	#region User Cat StateType
	
	public enum StateType
	{
		/// <summary>
		/// The numbers line up with the stateNN columns of Tbl_User_Item, so a value can be passed
		/// as stateNo to AddDataState or UpdateDataState. For example, IdentityNo = 3 is the
		/// state03 column that InsertDataItem fills with identityNo and that every per-item update
		/// filters on, and SkillUnlock = 7 is the state07 column that UnlockSkill sets to 1.
		/// </summary>
		Stroke = 1,
		Eat = 2,
		IdentityNo = 3,
		Scale = 4,
		CoupleTime = 5,
		SkillTime = 6,
		SkillUnlock = 7,
		FeelingTime = 8
	};
	
	#endregion

	/// <summary>
	/// The schema version this code expects. Awake compares it with the version stored under the
	/// PlayerPrefs key DBver_Data.
	/// </summary>
	private const int DBverData = 3;

	public SimpleSQLManager dbManager; 
	/// <summary>
	/// Static, so it is shared by every instance. It records whether a first ORMAccess has already
	/// been kept alive across scene loads.
	/// </summary>
	private static bool		objCreated = false;


	/// <summary>
	/// The first instance is marked to survive scene loads, and any later instance destroys its own
	/// GameObject. The version check and migration below run after that branch in either case.
	/// </summary>
	void Awake()
	{
		// このオブジェクトは消さないでおく
		if (false == objCreated) {
			DontDestroyOnLoad(gameObject); 
			objCreated = true;  
		}
		else
			Destroy(gameObject);

		// The default is the current version, so when the key is absent nothing is migrated and
		// nothing is written.
		int ver = PlayerPrefs.GetInt("DBver_Data", DBverData);
		if (ver < DBverData) {
			// Version 2 already has Tbl_Create_Stage. Its rows are read first, then the table is
			// dropped and recreated with the current schema, and each row is reinserted through
			// the overload that copies all eight fields. LoadStageCreate returns null for an empty
			// table, which is why srcList is checked.
			if (ver == 2) {
				List<Tbl_Create_Stage> srcList = LoadStageCreate();
				DropTblCreateStage();
				CreateTblCreateStage();
				if (srcList != null) {
					for (int i = 0; i < srcList.Count; i++) {
						SetStageCreate(srcList[i]);
					}
				}
			} else if (ver < 2) {
				// Versions below 2 have no Tbl_Create_Stage yet, so the table is only created. The
				// stored version is then raised to 3 so the migration runs once.
				CreateTblCreateStage();
			}
			PlayerPrefs.SetInt("DBver_Data", DBverData);
		}
	}

	// Tbl_Stage アクセス

	public Tbl_Stage GetStage(int gamemode,int stageid)
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			// Callers never receive null. A missing row and a missing manager both yield a
			// default-constructed Tbl_Stage.
			return new Tbl_Stage();//nullを返さないようTbl_Stageのnullを返す
		}
		
		// 指定した ゲーム、ステージ番号のデータを取ってくる
		string sql = " SELECT * FROM Tbl_Stage where Game_Mode = ? and Stage_id = ?";
		var Stage = dbManager.Query<Tbl_Stage>( sql
											  , gamemode
											  , stageid
											  );
		
		// データがあれば、先頭のデータを返す
		if (Stage.Count >= 1) {
			// Only the first match is used when several rows share Game_Mode and Stage_id.
			return Stage[0];
		}
		
		// データがなかったら、新規データ返す
		return new Tbl_Stage();
	}
	
	public List<Tbl_Stage> GetStageList(int gamemode)
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return new List<Tbl_Stage>();
		}
		
		string sql = " SELECT * FROM Tbl_Stage where Game_Mode = ?";
		var Stage = dbManager.Query<Tbl_Stage>( sql, gamemode );
		
		if (Stage.Count >= 1) {
			// The list from the query is returned as is. When there are no matches, a fresh empty
			// list is returned, so the result is never null.
			return Stage;
		}
		
		// データがなかったら、新規データ返す
		return new List<Tbl_Stage>();
	}

	#region UpdateStage
	
	/// <summary>
	/// Works as an upsert: a SELECT decides between UPDATE and INSERT. For example, (1, 4, 2) with
	/// no row for mode 1, stage 4 inserts (1, 4, 2); a second call with status 3 rewrites
	/// Stage_Data to 3.
	/// </summary>
	public void UpdateStage( int gamemode
						   , int stage
						   , int stagestatus
						   )
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}

		// 指定した ゲーム、ステージ番号のデータがあるかを判断します。
		string sql = " SELECT * FROM Tbl_Stage where Game_Mode = ? and Stage_Id = ? ";
		var StageData = dbManager.Query<Tbl_Stage>( sql
												  , gamemode
												  , stage
												  );

		if( StageData.Count > 0 )
		{
			sql = " Update Tbl_Stage set Stage_Data = ?  Where   Game_Mode = ? and Stage_Id = ?";
			dbManager.Execute( sql
							 , stagestatus
							 , gamemode
							 , stage
							 );
			
		}
		else
		{
			// The positional VALUES rely on the table's column order being Game_Mode, Stage_Id,
			// Stage_Data.
			sql = " INSERT INTO Tbl_Stage VALUES(?, ?, ?);";
			dbManager.Execute( sql
							 , gamemode
							 , stage
							 , stagestatus
							 );
		}
	}
	
	#endregion

	public void DeleteStage()
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}
		
		// This removes every row, including the Game_Mode 100 rows that the created-stage methods
		// below keep in this same table.
		string sql = " delete from Tbl_Stage";
		dbManager.Execute( sql );
	}

	public void DeleteStageType(int gamemode)
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}
		
		// 指定した ゲーム番号のデータをを削除
		string sql = " delete from Tbl_Stage where Game_Mode = " + gamemode;
		dbManager.Execute( sql );
	}

	#region Tbl_Data_Int アクセス

	public List<Tbl_Data_Int> GetDataInt()
	{		
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return new List<Tbl_Data_Int>();
		}
		
		// Rows come back in ascending Id order.
		string sql = " SELECT * FROM Tbl_Data_Int order by Id asc";
		var Data = dbManager.Query<Tbl_Data_Int>( sql );
		
		if (Data.Count >= 1) {
			return Data;
		}
		
		// データがなかったら、新規データ返す
		return new List<Tbl_Data_Int>();
	}

	public Tbl_Data_Int GetDataInt(int id)
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return new Tbl_Data_Int();
		}
		
		// When the id is missing, a default-constructed Tbl_Data_Int is returned rather than null.
		string sql = " SELECT * FROM Tbl_Data_Int Where ID = ?";
		var Data = dbManager.Query<Tbl_Data_Int>( sql, id );
		
		// データがあれば、先頭のデータを返す
		if (Data.Count >= 1) {
			return Data[0];
		}
		
		// データがなかったら、新規データ返す
		return new Tbl_Data_Int();
	}

	#region UpdateDataInt2
	
	/// <summary>
	/// This only changes a row that already exists; for a missing Id the UPDATE matches nothing and
	/// nothing is stored. InsertDataInt2 is the call that adds the row.
	/// </summary>
	public void UpdateDataInt2( int id
							  , int data
							  )
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}

		var sql = " Update Tbl_Data_Int set Data = ?  Where Id = ?;";
		dbManager.Execute( sql
						 , data
						 , id
						 );
	}
	
	#endregion

	#region InsertDataInt2
	
	public void InsertDataInt2( int id
							  , int data
							  )
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}

		// The two VALUES are positional, id and then data.
		var sql = " INSERT INTO Tbl_Data_Int VALUES(?, ?);";
		dbManager.Execute( sql
						 , id
						 , data
						 );
	}
	
	#endregion
	#endregion Tbl_Data_Int アクセス

	#region Tbl_Data_Str アクセス

	public List<Tbl_Data_Str> GetDataStr()
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return new List<Tbl_Data_Str>();
		}
		
		// Rows come back in ascending Id order.
		string sql = " SELECT * FROM Tbl_Data_Str order by Id asc";
		var Data = dbManager.Query<Tbl_Data_Str>( sql );
		
		if (Data.Count >= 1) {
			return Data;
		}
		
		// データがなかったら、新規データ返す
		return new List<Tbl_Data_Str>();
	}

	public Tbl_Data_Str GetDataStr(int id)
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return new Tbl_Data_Str();
		}
		
		// When the id is missing, a default-constructed Tbl_Data_Str is returned rather than null.
		string sql = " SELECT * FROM Tbl_Data_Str Where ID = ?";
		var Data = dbManager.Query<Tbl_Data_Str>( sql, id );
		
		// データがあれば、先頭のデータを返す
		if (Data.Count >= 1) {
			return Data[0];
		}
		
		// データがなかったら、新規データ返す
		return new Tbl_Data_Str();
	}

	#region UpdateDataStr2
	
	/// <summary>
	/// As with UpdateDataInt2, a missing Id is not created here; InsertDataStr2 adds rows.
	/// </summary>
	public void UpdateDataStr2( int id
							  , string data
							  )
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}

		var sql = " Update Tbl_Data_Str set Data = ?  Where Id = ?";
		dbManager.Execute( sql
							 , data
							 , id
							 );
	}
	
	#endregion

	#region InsertDataStr2
	
	public void InsertDataStr2( int id
							  , string data
							  )
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}

		var sql = " INSERT INTO Tbl_Data_Str VALUES(?, ?);";
		dbManager.Execute( sql
						 , id
						 , data
						 );
	}
	
	#endregion

	#endregion Tbl_Data_Str アクセス

	#region Tbl_Score アクセス
	public List<Tbl_Score> GetDataScore()
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return new List<Tbl_Score>();
		}
		
		// Rows come back highest score first.
		string sql = " SELECT * FROM Tbl_Score order by Score desc ";
		var Data = dbManager.Query<Tbl_Score>( sql );
		
		if (Data.Count >= 1) {
			return Data;
		}
		
		// データがなかったら、新規データ返す
		return new List<Tbl_Score>();
	}

	#region UpdateDataScore
	
	/// <summary>
	/// Despite the name, this appends a new row on every call instead of replacing one. It stores
	/// the score, the saved user name, Global.country and the local time. The year-first timestamp
	/// text sorts as strings in time order.
	/// </summary>
	public void UpdateDataScore(int score)
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}

		var sql = " INSERT INTO Tbl_Score VALUES(?, ?, ?, ?);";
		dbManager.Execute( sql
						 , score
						 , SaveData.instance.data.userName
						 , Global.country
						 , DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
						 );
	}
	
	#endregion

	#endregion Tbl_Score アクセス

	#region Tbl_User_Item アクセス
	
	#region InsertDataItem

	public int InsertDataItem(CategoryType categoryType
							, int itemNo
							, int state01
							, int state02
							, int identityNo
							, int state04
							, int state05
							, int state06
							, int state07
							, int state08
							, int state09
							, int state10
							, UseFlagType useFlagType
							)
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			// -1 signals that nothing was written. Otherwise itemNo is returned unchanged.
			return -1;
		}

		//猫の場合だけ
		if( categoryType == ORMAccess.CategoryType.Cat )
		{
			//大きさの値が初期だったら
			if( state04 == 0 || state04 == 100 )
			{
				//サイズを取得
				state04 = MainManager.NewanimalsScale( itemNo );
			}
		}	

		// The positional columns are category_id, item_id, use_flag, name (set to an empty
		// string), state01, state02, state03 and then state04 to state10. identityNo therefore
		// lands in state03, the column later updates match on.
		string sql = " INSERT INTO Tbl_User_Item VALUES(?, ?, ?, '', ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
		dbManager.Execute( sql
						 , (int)categoryType
						 , itemNo
						 , useFlagType
						 , state01
						 , state02
						 , identityNo
						 , state04
						 , state05
						 , state06
						 , state07
						 , state08
						 , state09
						 , state10
						 );
		return itemNo;
	}
	
	#endregion

	#region UpdateDataItem
	
	/// <summary>
	/// Sets use_flag on the one row keyed by item_id, category_id and state03. For example, moving
	/// a cat into the first cage passes UseFlagType.Cage1, which stores 0.
	/// </summary>
	public void UpdateDataItem( CategoryType categoryType
							  , int catNo
							  , int identityNo
							  , UseFlagType useFlagType
							  )
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}

		// 指定したデータを更新します。
		string sql = " Update Tbl_User_Item set use_flag = ? WHERE item_id = ? and category_id = ? and state03 = ?";
		dbManager.Execute( sql
						 , (int)useFlagType
						 , catNo
						 , (int)categoryType
						 , identityNo 
						 );
	}
	
	#endregion

	#region UpdateDataItem2
	
	public void UpdateDataItem( CategoryType categoryType
							  , int catNo
							  , int identityNo
							  , UseFlagType useFlagType
							  , State05Type state05Type
							  )
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}

		// 指定したデータを更新します。
		string sql = " Update Tbl_User_Item set use_flag = ?, state05 = ? WHERE item_id = ? and category_id = ? and state03 = ?";
		dbManager.Execute( sql
						 , (int)useFlagType
						 , (int)state05Type
						 , catNo
						 , (int)categoryType
						 , identityNo 
						 );
	}
	
	#endregion

	#region UpdateDataItem3
	
	public void UpdateDataItem( CategoryType categoryType
							  , int catNo
							  , int identityNo
							  , UseFlagType useFlagType
							  , int x
							  , int y
							  , int f
							  )
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}

		// 指定したデータを更新します。
		string sql = " Update Tbl_User_Item set use_flag = ?, state01 = ?, state02 = ?, state05 = ? WHERE item_id = ? and category_id = ? and state03 = ?";
		dbManager.Execute( sql
						 , (int)useFlagType
						 , x
						 , y
						 , f
						 , catNo
						 , (int)categoryType
						 , identityNo 
						 );
	}
	
	#endregion

	#region UpdateDataItem4
	
	/// <summary>
	/// Unlike the other overloads, this one takes no identity number. It therefore updates every
	/// row with this item_id and category_id, and itemNum is written to state01.
	/// </summary>
	public void UpdateDataItem( CategoryType categoryType
							  , int catNo
							  , UseFlagType useFlagType
							  , int itemNum
							  )
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}

		// 指定したデータを更新します。
		string sql = " Update Tbl_User_Item set use_flag = ?, state01 = ? WHERE item_id = ? and category_id = ?";
		dbManager.Execute( sql
						 , (int)useFlagType
						 , itemNum
						 , catNo
						 , (int)categoryType
						 );
	}
	#endregion

	#region AddDataState

	/// <summary>
	/// Adds value to one state column, then reads the result back. For example, state06 holding 5
	/// with value 3 becomes 8, and 8 is returned. It returns -1 when there is no manager or the
	/// read finds no row.
	/// </summary>
	public int AddDataState( CategoryType categoryType
						   , int itemNo
						   , int identityNo
						   , int stateNo
						   , int value
						   )
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return -1;
		}

		// 指定したデータを更新します。
		string sql = " Update Tbl_User_Item set state0" + stateNo + " = state0" + stateNo + " + ? WHERE item_id = ? and category_id = ? and state03 = ?";
		dbManager.Execute( sql
						 , value
						 , itemNo
						 , (int)categoryType
						 , identityNo
						);

		// The column is aliased as id so that the single value maps onto Tbl_Utility.id.
		sql = "select state0" + stateNo + " as id from Tbl_User_Item where item_id = ? and category_id = ? and state03 = ?";
		bool result = false;
		var Data = dbManager.QueryFirstRecord<Tbl_Utility>( out result
															,sql 
														    ,itemNo
														    ,(int)categoryType
														    ,identityNo
														    );
		if (result ) {
			return Data.id;
		}

		return -1;
	}

	#endregion

	#region UpdateDataState

	/// <summary>
	/// Overwrites one state column chosen as in AddDataState, without reading anything back.
	/// </summary>
	public void UpdateDataState(CategoryType categoryType
								, int itemNo
								, int identityNo
								, int stateNo
								, int value
								)
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}

		// 指定したデータを更新します。
		string sql = " Update Tbl_User_Item set state0" + stateNo + " = ? WHERE item_id = ? and category_id = ? and state03 = ?";
		dbManager.Execute( sql
						 , value
						 , itemNo
						 , (int)categoryType
						 , identityNo
						);
	}

	#endregion

	#region UpdateDataState2

	/// <summary>
	/// Same as the previous overload, but the row must also match the given state04 value, so a row
	/// whose state04 differs is left alone.
	/// </summary>
	public void UpdateDataState(CategoryType categoryType
								, int itemNo
								, int identityNo
								, int state04
							    , int stateNo
							    , int value )
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}

		// 指定したデータを更新します。
		string sql = " Update Tbl_User_Item set state0" + stateNo + " = ? WHERE item_id = ? and category_id = ? and state03 = ? and state04 = ?";
		dbManager.Execute( sql
						 , value
						 , itemNo
						 , (int)categoryType
						 , identityNo
						 , state04
						);
	}

	#endregion
	#region UpdateName

	public void UpdateName( CategoryType categoryType
						  , int itemNo
						  , int identityNo
						  , string name )
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}

		// 指定したデータを更新します。
		string sql = " Update Tbl_User_Item set name = ? WHERE item_id = ? and category_id = ? and state03 = ?";
		dbManager.Execute( sql
						 , name
						 , itemNo
						 , (int)categoryType
						 , identityNo
						);
	}
	#endregion

	#region UpdatePosition

	/// <summary>
	/// The float coordinates are cast to int, which truncates toward zero: (3.7, -2.4) is stored as
	/// 3 and -2.
	/// </summary>
	public void UpdatePosition( CategoryType categoryType
							  , int itemNo
							  , int identityNo
							  , Vector2 pos
							  , State05Type state05Type
							  )
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}
		
		// 指定したデータを更新します。
		string sql = " Update Tbl_User_Item set state01 = ?, state02 = ?, state05 = ? WHERE item_id = ? and category_id = ? and state03 = ?";
		dbManager.Execute( sql
						 , (int)pos.x
						 , (int)pos.y
						 , (int)state05Type
						 , itemNo
						 , (int)categoryType
						 , identityNo
						);
	}

	#endregion

	#region UpdateRestTime

	/// <summary>
	/// restTime is stored in state05, the column the State05Type overloads also write, and use_flag
	/// is set in the same statement.
	/// </summary>
	public void UpdateRestTime( CategoryType categoryType
							  , int itemNo
							  , int identityNo
							  , int restTime
							  , UseFlagType useFlagType
							  )
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}

		// 指定したデータを更新します。
		string sql = " Update Tbl_User_Item set state05 = ?, use_flag = ? WHERE item_id = ? and category_id = ? and state03 = ?";
		dbManager.Execute( sql
						 , restTime
						 , (int)useFlagType
						 , itemNo
						 , (int)categoryType
						 , identityNo
						);
	}
	#endregion

	#region UpdateSkillRestTime
	public void UpdateSkillRestTime( CategoryType categoryType
								   , int itemNo
								   , int identityNo
								   , int restTime )
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}

		// 指定したデータを更新します。
		string sql = " Update Tbl_User_Item set state06 = ? WHERE item_id = ? and category_id = ? and state03 = ?";
		dbManager.Execute( sql
						 , restTime
						 , itemNo
						 , (int)categoryType
						 , identityNo
						);
	}
	#endregion

	#region UnlockSkill
	public void UnlockSkill( CategoryType categoryType
						   , int itemNo
						   , int identityNo )
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}

		// Unlocking only ever sets state07 to 1; nothing here resets it.
		string sql = " Update Tbl_User_Item set state07 = 1 WHERE item_id = ? and category_id = ? and state03 = ?";
		dbManager.Execute( sql
						 , itemNo
						 , (int)categoryType
						 , identityNo
						 );
	}
	#endregion

	#region GetDataItemById

	public List<Tbl_User_Item> GetDataItemList(CategoryType categoryID )
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return new List<Tbl_User_Item>();
		}
		
		// Returns every row of the category in ascending item_id order, or an empty list when
		// there are none.
		string sql = " SELECT * FROM Tbl_User_Item WHERE category_id = " + (int)categoryID + " order by item_id asc ";
		var UserItem = dbManager.Query<Tbl_User_Item>( sql );
		
		if (UserItem.Count >= 1) {
			return UserItem;
		}
		
		return new List<Tbl_User_Item>();
	}
	
	public List<Tbl_User_Item> GetDataItemList(CategoryType categoryID, UseFlagType useFlagType )
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return new List<Tbl_User_Item>();
		}
		
		// Filters by both use_flag and category. For example, Cat with Cage1 lists the cats whose
		// use_flag is 0.
		string sql = " SELECT * FROM Tbl_User_Item WHERE use_flag = " + (int)useFlagType + " and category_id = " + (int)categoryID + " order by category_id asc, item_id asc ";
		var UserItem = dbManager.Query<Tbl_User_Item>( sql );
		
		if (UserItem.Count >= 1) {
			return UserItem;
		}
		
		return new List<Tbl_User_Item>();
	}

	// データの先頭のidを返す
	public int GetDataItemOneId(CategoryType categoryID, UseFlagType useFlagType )
	{
		// -1 means no match. It also covers a missing manager, because GetDataItemList then
		// returns an empty list.
		List<Tbl_User_Item> dataList = GetDataItemList( categoryID, useFlagType );
		if( dataList.Count >= 1 ) {
			return dataList[0].item_id;
		}
		return -1;
	}

	// データのランダムの一つのidを返す
	public int GetDataItemRandomOneId(CategoryType categoryID, UseFlagType useFlagType )
	{
		List<Tbl_User_Item> dataList = GetDataItemList( categoryID, useFlagType );
		if( dataList.Count >= 1 ) {
			// Random.Range with int arguments excludes the upper bound, so the index falls between
			// 0 and Count - 1.
			return dataList[UnityEngine.Random.Range( 0, dataList.Count )].item_id;
		}
		return -1;
	}

	// データの先頭を返す
	public Tbl_User_Item GetDataItemOne(CategoryType categoryID, UseFlagType useFlagType )
	{
		List<Tbl_User_Item> dataList = GetDataItemList( categoryID, useFlagType );
		if( dataList.Count >= 1 ) {
			return dataList[0];
		}
		// Unlike the id variants, this one returns null when nothing matches.
		return null;
	}

	// データの先頭を返す
	public Tbl_User_Item GetDataItemOne( CategoryType categoryType
									   , int catNo
									   , int identityNo
									   )
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return null;
		}
		
		// Looks up a single row by the full key of category, item_id and state03. It returns null
		// when there is no manager or no match.
		string sql = " SELECT * FROM Tbl_User_Item WHERE category_id = " + (int)categoryType + " and item_id = " + catNo + " and state03 = " + identityNo + " order by category_id asc, item_id asc ";
		var UserItem = dbManager.Query<Tbl_User_Item>( sql );
		
		if (UserItem.Count >= 1) {
			return UserItem[0];
		}
		
		return null;
	}

	// データの先頭を返す
	public Tbl_User_Item GetDataItemOne( CategoryType categoryType
									   , int catNo
									   )
	{
		List<Tbl_User_Item> dataList = GetDataItemList( categoryType, catNo );
		// The null check is needed because the list overload below returns null when there is no
		// manager.
		if( dataList != null && dataList.Count >= 1 ) {
			return dataList[0];
		}
		return null;
	}

	// データを返す
	public List<Tbl_User_Item> GetDataItemList( CategoryType categoryType
											  , int catNo
											  )
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			// This overload returns null rather than an empty list when there is no manager,
			// unlike the other list getters.
			return null;
		}
		
		string sql = " SELECT * FROM Tbl_User_Item WHERE category_id = " + (int)categoryType + " and item_id = " + catNo + " order by category_id asc, item_id asc ";
		var UserItem = dbManager.Query<Tbl_User_Item>( sql );
		
		if (UserItem.Count >= 1) {
			return UserItem;
		}
		
		return new List<Tbl_User_Item>();
	}

	#region GetEquipAccesoryList

	public List<Tbl_User_Item> GetEquipAccesoryList()
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return null;
		}
		
		// Categories 15 to 17 are Head, Clothes and Face, and use_flag -1 is UseFlagType.Get. The
		// rows are grouped by category.
		string sql = " SELECT * FROM Tbl_User_Item WHERE category_id >= 15 and category_id <= 17 and use_flag = -1 order by category_id asc";
		var UserItem = dbManager.Query<Tbl_User_Item>( sql );
		
		if (UserItem.Count >= 1) {
			return UserItem;
		}
		
		return new List<Tbl_User_Item>();
	}
	#endregion

	public void DeleteUserItem()
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}
		// Removes every user item row of every category.
		string sql = " delete from Tbl_User_Item";
		dbManager.Execute( sql );
	}
	#endregion GetDataItemById


	#endregion Tbl_User_Item アクセス

	#region Tbl_Create_Stage アクセス

	#region UpdateStageCreate
	/// <summary>
	/// Stores created-stage progress in Tbl_Stage under the fixed Game_Mode 100. It returns true
	/// only when a new row was inserted and false when an existing row was updated or there is no
	/// manager.
	/// </summary>
	public bool UpdateStageCreate(int stage,int stagestatus)
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return false;
		}

		// 指定した ゲーム、ステージ番号のデータがあるかを判断します。
		string sql = " SELECT * FROM Tbl_Stage where Game_Mode = 100 and Stage_Id = ? ";
		var StageData = dbManager.Query<Tbl_Stage>( sql
												  , stage
												  );


		if( StageData.Count > 0 )
		{
			sql = " Update Tbl_Stage set Stage_Data = ?  Where   Game_Mode = 100 and Stage_Id = ?";
			dbManager.Execute( sql
							 , stagestatus
							 , stage
							 );

			return false;
		}
		else
		{
			sql = " INSERT INTO Tbl_Stage VALUES(100, ?, ?);";
			dbManager.Execute( sql
							 , stage
							 , stagestatus
							 );
			return true;
		}
	}
	#endregion

	#region GetStageCreatePlay
	/// <summary>
	/// True when a Game_Mode 100 row exists for the stage, whatever its Stage_Data holds.
	/// </summary>
	public bool GetStageCreatePlay(int stage)
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return false;
		}
		
		// 指定した ゲーム、ステージ番号のデータがあるかを判断します。
		string sql = " SELECT * FROM Tbl_Stage where Game_Mode = 100 and Stage_Id = ? ";
		var StageData = dbManager.Query<Tbl_Stage>( sql
												  , stage
												  );
		
		
		if( StageData.Count > 0 )
		{
			return true;
		}
		
		return false;
	}
	#endregion

	#region LoadStageCreate
	/// <summary>
	/// Returns the first Game_Mode 100 row for the stage, or null when there is none.
	/// </summary>
	public Tbl_Stage LoadStageCreate(int stage)
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return null;
		}
		
		// 指定した ゲーム、ステージ番号のデータがあるかを判断します。
		string sql = " SELECT * FROM Tbl_Stage where Game_Mode = 100 and Stage_Id = ? ";
		var StageData = dbManager.Query<Tbl_Stage>( sql
												  , stage
												  );

		if( StageData.Count > 0 )
			return StageData[0];
		return null;
	}
	#endregion

	public void DropTblCreateStage()
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}
		
		// Awake calls this during the version-2 migration, only after the rows have been read out.
		string sql = "DROP TABLE Tbl_Create_Stage;";
		dbManager.Execute( sql );
	}

	public void CreateTblCreateStage()
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}
		
		// Stage_No is the primary key, so inserting a Stage_No that is already present breaks the
		// table's uniqueness constraint.
		string sql = " CREATE TABLE [Tbl_Create_Stage] ([Stage_No] INTEGER NOT NULL UNIQUE,[Stage_Data] TEXT NOT NULL,[User_Name] TEXT NOT NULL,[Star_Num] INTEGER,[state_num_01] INTEGER,[state_num_02] INTEGER,[state_str_01] TEXT,[state_str_02] TEXT,PRIMARY KEY(Stage_No));";
		dbManager.Execute( sql );
	}

	public List<Tbl_Create_Stage> LoadStageCreate()
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			// Returns null, not an empty list, both for a missing manager and for an empty table.
			return null;
		}
		
		string sql = " SELECT * FROM Tbl_Create_Stage order by Stage_No ASC";
		var StageData = dbManager.Query<Tbl_Create_Stage>( sql );
		
		if( StageData.Count > 0 )
			return StageData;
		return null;
	}

	public void SetStageCreate(int stageNo, string stageData ,string userName)
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}
		
		// The remaining five columns are filled with defaults: '0' for Star_Num and the two state
		// numbers, and empty text for the two state strings.
		string sql = " INSERT INTO Tbl_Create_Stage VALUES(?,?,?,'0','0','0','','')";
		dbManager.Execute( sql
						 , stageNo
						 , stageData
						 , userName
						 );
	}

	/// <summary>
	/// Copies all eight fields in column order. Awake uses it to put rows back after recreating the
	/// table.
	/// </summary>
	public void SetStageCreate(Tbl_Create_Stage stage)
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}
		
		string sql = " INSERT INTO Tbl_Create_Stage VALUES(?,?,?,?,?,?,?,?)";
		dbManager.Execute( sql
						 , stage.Stage_No
						 , stage.Stage_Data
						 , stage.User_Name
						 , stage.Star_Num
						 , stage.state_num_01
						 , stage.state_num_02
						 , stage.state_str_01
						 , stage.state_str_02
						 );
	}

	public void UpdateStarStageCreate(int stageNo, int starNo)
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return;
		}
		
		// Changes only an existing row; a missing Stage_No is not created here.
		string sql = " Update Tbl_Create_Stage set Star_Num = ?  Where Stage_No = ?";
		dbManager.Execute( sql
						 , starNo
						 , stageNo
						 );
	}

	public int GetStarStageCreate(int stageNo)
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return 0;
		}
		
		// A missing stage counts as 0 stars.
		string sql = " SELECT * FROM Tbl_Create_Stage where Stage_No = ?";
		var Data = dbManager.Query<Tbl_Create_Stage>( sql
													, stageNo
													);

		if( Data.Count > 0 )
			return Data[0].Star_Num;
		return 0;
	}

	public int GetStarStageCreateMaxNo()
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return 0;
		}
		
		// Returns the highest Stage_No, or 0 when the table is empty.
		string sql = " SELECT * FROM Tbl_Create_Stage order by Stage_No DESC";
		var Data = dbManager.Query<Tbl_Create_Stage>( sql );
		
		if( Data.Count > 0 )
			return Data[0].Stage_No;
		return 0;
	}

	public int GetStageCreateNo()
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return 0;
		}
		
		// Returns the highest Stage_No that has at least one star, or 0 when none do.
		string sql = " SELECT * FROM Tbl_Create_Stage where Star_Num > 0 order by Stage_No DESC";
		var Data = dbManager.Query<Tbl_Create_Stage>( sql );
		
		if( Data.Count > 0 )
			return Data[0].Stage_No;
		return 0;
	}

	public List<int> GetStageStars()
	{
		//データーベースのmanakerが無い場合は何もせず終了する
		if (dbManager == null)
		{
			return new List<int>();
		}
		
		// Collects star counts from the highest stage number down, skipping stages with 0 stars.
		// For example, stages 1, 2 and 3 with 2, 0 and 3 stars give [3, 2].
		string sql = "SELECT * FROM Tbl_Create_Stage where Star_Num > 0 order by Stage_No DESC";
		var stageData = dbManager.Query<Tbl_Create_Stage>( sql );

		List<int> starList = new List<int>();
		for( int i = 0; i < stageData.Count; ++ i )
			starList.Add( stageData[i].Star_Num );

		return starList;
	}

	#endregion Tbl_Create_Stage アクセス
}
