// The host's part: the boot scene's objects and a builder for each scene the code loads by name, as the
// scene files would hold them.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SimpleSQL;
using UnityEngine;

public static class Host {
	// The objects of the boot scene that survive scene loads.
	public static void Boot() {
		RegisterScenes();
		new GameObject("SceneManager2").AddComponent<SceneManager2>();
		ORMAccess database = Player.Create<ORMAccess>(o => {
			o.dbManager = o.gameObject.AddComponent<SimpleSQLManager>();
			using(var sql = new StreamReader(typeof(ORMAccess).Assembly.GetManifestResourceStream("Database.sql"))) {
				o.dbManager.databaseFile = new TextAsset(sql.ReadToEnd());
			}
		});
		ORMAccessMst master = database.gameObject.AddComponent<ORMAccessMst>();
		master.dbManager = database.dbManager;
		Player.Create<SaveData>(s => {
			s.oRMAccess = database;
			s.oRMAccessMst = master;
		});
		Player.Create<MainManager>();
	}

	public static void RegisterScenes() {
		Player.RegisterScene("Title", () => {
			TitleManager title = Player.Create<TitleManager>();
			Player.Create<TouchMessage>(t => {
				t.name = "StartButton";
				t.sendObjects = new List<TouchMessage.SendObject> { new TouchMessage.SendObject(title.gameObject, "TouchToStart", "") };
			});
			Player.Create<Cross.Android.AndroidButtonDialogQuitCustom>();
		});
		Player.RegisterScene("RunGame", RunGame);
	}

	// The run: the runner with its dress slots, three ground pieces with seeds and obstacles, named as
	// the collision checks expect.
	static void RunGame() {
		RunGameManager run = Player.Create<RunGameManager>(m => {
			m.groundList = new List<GroundBase>();
			for(int type = 0; type < (int)DressUp.Type.Max; type++) {
				DressUp dress = Player.Create<DressUp>(d => d.type = (DressUp.Type)type);
				dress.transform.parent = m.transform;
			}
			m.charactorManager = Player.Create<Charactor>(c => c.name = "HumsterRoot");
			m.charactorManager.eatRangeCollider.name = "EatRange";
			GameOverColider fall = m.charactorManager.gameOverCollider.gameObject.AddComponent<GameOverColider>();
			fall.charactorManager = m.charactorManager;
			fall.charactor = m.charactorManager.charactor;
			typeof(RunGameManager).GetField("dressSet", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(m, true);
			m.SendMessage("OnValidate", null, SendMessageOptions.DontRequireReceiver);
		});
		Player.Create<MoveBackGround>(b => b.moveX = 60f);
		for(int i = 0; i < 3; i++) {
			GroundBase ground = Player.Create<GroundBase>(g => {
				g.name = "Ground";
				g.runGameManager = run;
				g.itemList = new List<ScoreItem> { Player.Create<ScoreItem>(item => {
					item.rungameManager = run;
					item.charactor = run.charactorManager.transform;
				}) };
			});
			foreach(Obstacle obstacle in new[] { ground.obstacleObject, ground.obstacleObject2, ground.obstacleObject3 }) {
				obstacle.charactorManager = run.charactorManager;
			}
			ground.obstacleObject.name = "Obstacle1";
			run.groundList.Add(ground);
		}
	}
}
