// The host's part: the boot scene's objects and a builder for each scene the code loads by name, as the
// scene files would hold them.
using System.IO;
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
		Player.Create<SaveData>(s => s.oRMAccess = database);
		Player.Create<MainManager>();
	}

	public static void RegisterScenes() {
		Player.RegisterScene("Title", () => {
			TitleManager title = Player.Create<TitleManager>();
			Player.Create<TouchMessage>(t => {
				t.name = "StartButton";
				t.sendObjects = new System.Collections.Generic.List<TouchMessage.SendObject> { new TouchMessage.SendObject(title.gameObject, "TouchToStart", "") };
			});
			Player.Create<Cross.Android.AndroidButtonDialogQuitCustom>();
		});
	}
}
