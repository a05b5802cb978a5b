// The host's part: the boot scene's objects, as its scene file would hold them.
using System.IO;
using SimpleSQL;
using UnityEngine;

public static class Host {
	public static void Boot() {
		new GameObject("SceneManager2").AddComponent<SceneManager2>();
		ORMAccess database = Player.Create<ORMAccess>(o => {
			o.dbManager = o.gameObject.AddComponent<SimpleSQLManager>();
			using(var sql = new StreamReader(typeof(ORMAccess).Assembly.GetManifestResourceStream("Database.sql"))) {
				o.dbManager.databaseFile = new TextAsset(sql.ReadToEnd());
			}
		});
		Player.Create<SaveData>(s => s.oRMAccess = database);
		new GameObject("StartManager").AddComponent<StartManager>();
	}
}
