// Stand-in for the game server's player records: what players sent, kept in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace GameServer {
	public class User {
		public int id;
		public string deviceId;
		public string name = "";
		public string country = "";
		public DateTime updated;
		public readonly Dictionary<string, string> status = new Dictionary<string, string>();

		public int State(string key) {
			return status.TryGetValue(key, out string value) && int.TryParse(value, out int n) ? n : 0;
		}
	}

	public class Score {
		public User user;
		public string board;
		public int point, point2;
		public DateTime time;
	}

	public class Visit {
		public User from, to;
		public int good;
		public DateTime time;
	}

	public class UserAction {
		public User user;
		public string endpoint;
		public NameValueCollection fields;
		public DateTime time;
	}

	public class ChangeCode {
		public string code;
		public User user;
		public DateTime expires;
	}

	public class Players {
		public readonly Dictionary<string, User> users = new Dictionary<string, User>();
		public readonly List<Score> scores = new List<Score>();
		public readonly List<Visit> visits = new List<Visit>();
		public readonly List<UserAction> actions = new List<UserAction>();
		public readonly List<ChangeCode> codes = new List<ChangeCode>();
		public readonly List<NameValueCollection> facebook = new List<NameValueCollection>();
		int lastId;

		public User Get(string deviceId) {
			if(!users.TryGetValue(deviceId, out User user)) {
				user = new User { id = ++lastId, deviceId = deviceId, updated = DateTime.Now };
				users[deviceId] = user;
			}
			return user;
		}

		public User ById(string id) {
			foreach(User user in users.Values) {
				if(user.id.ToString() == id) { return user; }
			}
			return null;
		}

		// The user now plays on the other device.
		public void Move(User user, string deviceId) {
			users.Remove(user.deviceId);
			user.deviceId = deviceId;
			users[deviceId] = user;
		}

		// A player's latest score on a board.
		public void SetScore(User user, string board, int point, int point2) {
			scores.RemoveAll(s => s.user == user && s.board == board);
			scores.Add(new Score { user = user, board = board, point = point, point2 = point2, time = DateTime.Now });
		}

		public List<Score> Board(string board) {
			return scores.FindAll(s => s.board == board);
		}
	}
}
