// Replacement for the SimpleSQL library: one SQLite database file under persistentDataPath, reached through sqlite-net.
// A new database is first built by running the SQL text of databaseFile.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SimpleSQL {
	public class SimpleSQLManager : MonoBehaviour {
		public TextAsset databaseFile;
		public string databaseName = "game.db";
		SQLite.SQLiteConnection connection;

		SQLite.SQLiteConnection Connection {
			get {
				if(connection == null) {
					string path = Path.Combine(Application.persistentDataPath, databaseName);
					bool created = !File.Exists(path);
					connection = new SQLite.SQLiteConnection(path);
					if(created && databaseFile != null) {
						foreach(string statement in databaseFile.text.Split(';')) {
							if(statement.Trim().Length > 0) { connection.Execute(statement); }
						}
					}
				}
				return connection;
			}
		}

		public List<T> Query<T>(string sql, params object[] args) where T : new() { return Connection.Query<T>(sql, args); }
		public T QueryFirstRecord<T>(out bool recordExists, string sql, params object[] args) where T : new() {
			List<T> rows = Query<T>(sql, args);
			recordExists = rows.Count > 0;
			return recordExists ? rows[0] : default(T);
		}
		public int Execute(string sql, params object[] args) { return Connection.Execute(sql, args); }

		void OnDestroy() {
			connection?.Close();
		}
	}

	[System.AttributeUsage(System.AttributeTargets.Property)]
	public class PrimaryKey : System.Attribute {
	}
}
