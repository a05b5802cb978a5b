// Stand-in for the game's server: answers on 127.0.0.1 the endpoints that the game's scripts call, from what
// players sent and from the operator's data.json beside it.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using LitJson;

namespace GameServer {
	public class Server {
		public readonly Players players = new Players();
		public readonly string url;
		public readonly JsonData data = JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
		readonly HttpListener listener = new HttpListener();

		Server(int port) {
			url = "http://127.0.0.1:" + port;
			listener.Prefixes.Add(url + "/");
		}

		public static Server Start(int port) {
			var server = new Server(port);
			server.listener.Start();
			server.Listen();
			return server;
		}

		public void Stop() { listener.Close(); }

		async void Listen() {
			while(true) {
				HttpListenerContext context;
				try { context = await listener.GetContextAsync(); }
				catch(Exception) { return; }
				// A reply still being written when the server stops goes nowhere.
				try { Reply(context); }
				catch(Exception e) when(e is HttpListenerException || e is ObjectDisposedException) { }
			}
		}

		void Reply(HttpListenerContext context) {
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			string path = context.Request.Url.AbsolutePath;
			int at = path.IndexOf("/rest/");
			JsonData answer = null;
			int code = 200;
			lock(players) {
				try {
					if(at >= 0) { answer = Answer(path.Substring(at + 6), HttpUtility.ParseQueryString(body)); }
					if(answer == null) { code = 404; }
				}
				catch(Exception e) {
					Console.WriteLine("Game server: " + path + " failed: " + e.Message);
					code = 500;
				}
			}
			context.Response.StatusCode = code;
			context.Response.ContentType = "application/json";
			context.Response.Close(Encoding.UTF8.GetBytes(answer == null ? "" : answer.ToJson()), false);
		}

		JsonData Answer(string endpoint, NameValueCollection f) {
			User me = f["device_id"] == null ? null : players.Get(f["device_id"]);
			if(me != null && !string.IsNullOrEmpty(f["country_code"])) { me.country = f["country_code"]; }
			switch(endpoint) {
			case "user/updateUserStatus":
				return UpdateUserStatus(me, f);
			case "user/loadUserStatusJewel12d":
				JsonData status = Done();
				foreach(KeyValuePair<string, string> pair in me.status) { status[pair.Key] = int.TryParse(pair.Value, out int n) ? new JsonData(n) : new JsonData(pair.Value); }
				status["user_id"] = me.id;
				return status;
			case "facebook/insertFacebook":
			case "facebook/updateFacebookUser":
				players.facebook.Add(f);
				return Done();
			case "device/loadChangeCode":
				return LoadChangeCode(me);
			case "device/executeDeviceChange":
				return ExecuteDeviceChange(me, f);
			case "user/checkUtil":
				JsonData bonus = Copy(data["loginBonus"]);
				bonus["max_selected_stage"] = Selected().Select(s => (int)s["stage_no"]).DefaultIfEmpty(0).Max();
				return bonus;
			case "user/loadSelectedPostingStageList":
				return LoadSelectedPostingStageList(f);
			case "user/loadProductInfo":
				return data["productInfo"];
			case "user/loadGaccaList":
				return new JsonData { ["gacca_list"] = data["gaccaList"] };
			case "user/losdPostingStageList":
				return LoadPostingStageList(f);
			case "battle/loadRankingList":
				int day = f["period"] == "1" ? 0 : f["period"] == "2" ? 1 : -1;
				return Rank(players.Board("stars").Where(s => day < 0 || s.time.Date == DateTime.Today.AddDays(-day)), me);
			case "battle/loadBadgeRankingList":
				return Rank(players.Board("badge"), me);
			case "battle/loadNadeEsaRank":
				// date_type 0: today, 1: yesterday, 2: the last seven days.
				DateTime from = DateTime.Today.AddDays(f["date_type"] == "0" ? 0 : f["date_type"] == "1" ? -1 : -6);
				DateTime to = f["date_type"] == "1" ? DateTime.Today : DateTime.MaxValue;
				return Rank(players.Board("nadeEsa" + f["category_id"]).Where(s => s.time >= from && s.time < to), me);
			case "battle/loadUserRank2":
				return Rank(players.Board("user" + f["category_id"]), me);
			case "user/loadGoodRankingList":
				return Rank(players.visits.Where(v => v.good > 0).GroupBy(v => v.to)
					.Select(g => new Score { user = g.Key, point = g.Sum(v => v.good), time = g.Max(v => v.time) }), me);
			case "battle/LoadEventUserRank":
				return EventRank(players.Board("event" + f["event_id"]), me);
			case "battle/updateUserScore2":
				players.SetScore(me, "user" + f["category_id"], Int(f["user_score"]), Int(f["user_score2"]));
				return Done();
			case "friend/loadOuchiUserList":
				return OuchiUserList(me);
			case "friend/submitIine":
				User friend = players.ById(f["friend_id"]);
				if(friend != null) { players.visits.Add(new Visit { from = me, to = friend, good = Int(f["good"]), time = DateTime.Now }); }
				return OuchiUserList(me);
			case "friend/loadUserOuchiInfo":
				return OuchiInfo(players.ById(f["ouchi_user_id"]));
			case "history/insertUserAction":
			case "history/insertUserAction_2":
				players.actions.Add(new UserAction { user = me, endpoint = endpoint, fields = f, time = DateTime.Now });
				return Done();
			case "line/sendMessage":
				players.actions.Add(new UserAction { user = me, endpoint = endpoint, fields = f, time = DateTime.Now });
				return new JsonData { ["count"] = players.actions.Count(a => a.user == me && a.endpoint == endpoint && a.fields["type"] == f["type"]
					&& a.time.Year == DateTime.Now.Year && a.time.Month == DateTime.Now.Month) };
			}
			return null;
		}

		JsonData UpdateUserStatus(User me, NameValueCollection f) {
			foreach(string key in f.AllKeys) {
				if(key != "device_id") { me.status[key] = f[key]; }
			}
			if(!string.IsNullOrEmpty(f["user_name"])) { me.name = f["user_name"]; }
			me.updated = DateTime.Now;
			if(f["user_state04"] != null) { players.SetScore(me, "stars", Int(f["user_state04"]), Int(f["user_state01"])); }
			if(f["user_state08"] != null) { players.SetScore(me, "event" + f["user_state08"], Int(f["user_state03"]), 0); }
			JsonData answer = Done();
			answer["user_id"] = me.id;
			return answer;
		}

		JsonData LoadChangeCode(User me) {
			players.codes.RemoveAll(c => c.user == me);
			var code = new ChangeCode { user = me, expires = DateTime.Now.AddDays((int)data["changeCodeDays"]) };
			do { code.code = Random.Shared.Next(100000000, 1000000000).ToString(); } while(players.codes.Exists(c => c.code == code.code));
			players.codes.Add(code);
			return new JsonData { ["newDeviceChangeCode"] = code.code, ["expirationDatetime"] = Time(code.expires), ["eof"] = true };
		}

		// The change code and the old user's id (its serial code) move that user to this device.
		JsonData ExecuteDeviceChange(User me, NameValueCollection f) {
			ChangeCode code = players.codes.Find(c => c.code == f["change_code"]);
			int error = code == null || f["invitation_code"] != code.user.id.ToString() ? 1 : code.expires < DateTime.Now ? 2 : 0;
			if(error == 0) {
				players.codes.Remove(code);
				players.Move(code.user, me.deviceId);
			}
			return new JsonData { ["isComplete"] = error == 0, ["errorCode"] = error, ["eof"] = true };
		}

		IEnumerable<JsonData> Selected() {
			return data["selectedPostingStages"].Cast<JsonData>().OrderBy(s => (int)s["stage_no"]);
		}

		JsonData LoadSelectedPostingStageList(NameValueCollection f) {
			List<JsonData> all = Selected().ToList();
			int offset = Int(f["offset"]);
			int limit = f["limit"] == null ? all.Count : Int(f["limit"]);
			JsonData list = List(all.Skip(offset).Take(limit));
			return new JsonData { ["eof"] = offset + limit >= all.Count, ["stageList"] = list };
		}

		// The posted stages, from data.json as no code of the game posts one. list_id 0: random, 1: most liked,
		// 2: fewest three-star clears; is_weekly: posted in the last week.
		JsonData LoadPostingStageList(NameValueCollection f) {
			IEnumerable<JsonData> stages = data["postedStages"].Cast<JsonData>().Where(s => f["is_weekly"] != "1" || (int)s["days_ago"] < 7);
			stages = f["list_id"] == "1" ? stages.OrderByDescending(s => (int)s["good"]) : f["list_id"] == "2" ? stages.OrderBy(s => (int)s["star3"]) : stages.OrderBy(s => Random.Shared.Next());
			return new JsonData { ["stageList"] = List(stages) };
		}

		static IEnumerable<Score> Ranked(IEnumerable<Score> board) {
			return board.OrderByDescending(s => s.point).ThenByDescending(s => s.point2);
		}

		JsonData Rank(IEnumerable<Score> board, User me) {
			var answer = new JsonData { ["selfRank"] = 0, ["selfScore"] = 0, ["selfScore2"] = 0 };
			var list = List(new JsonData[0]);
			foreach(Score s in Ranked(board)) {
				list.Add(new JsonData { ["rankNo"] = list.Count + 1, ["point"] = s.point, ["point2"] = s.point2,
					["userName"] = s.user.name, ["countryCode"] = s.user.country, ["insertTime"] = Time(s.time) });
				if(s.user == me) {
					answer["selfRank"] = list.Count;
					answer["selfScore"] = s.point;
					answer["selfScore2"] = s.point2;
				}
			}
			answer["rankList"] = list;
			return answer;
		}

		JsonData EventRank(IEnumerable<Score> board, User me) {
			var list = List(new JsonData[0]);
			JsonData self = null;
			foreach(Score s in Ranked(board)) {
				var row = new JsonData { ["deviceId"] = s.user.deviceId, ["userRank"] = list.Count + 1, ["userName"] = s.user.name,
					["countryCode"] = s.user.country, ["updateDatetime"] = Time(s.time), ["userValue"] = s.point, ["userValue2"] = s.point2 };
				list.Add(row);
				if(s.user == me) { self = row; }
			}
			var answer = new JsonData { ["EventUserRankDtoList"] = list };
			if(self != null) { answer["SelfUserRankDto"] = self; }
			return answer;
		}

		JsonData OuchiUserList(User me) {
			IEnumerable<User> others = players.users.Values.Where(u => u != me && u.status.Count > 0);
			IEnumerable<Visit> visitors = players.visits.Where(v => v.to == me).OrderByDescending(v => v.time);
			return new JsonData {
				["userList"] = List(others.Select(u => UserInfo(u, players.visits.Where(v => v.to == u).Sum(v => v.good), u.updated))),
				["visitorList"] = List(visitors.Select(v => UserInfo(v.from, v.good, v.time)))
			};
		}

		static JsonData UserInfo(User u, int good, DateTime time) {
			return new JsonData { ["userId"] = u.id, ["userName"] = u.name, ["catId"] = u.State("icon_id"),
				["bedId"] = u.State("user_level"), ["good"] = good, ["datetime"] = Time(time) };
		}

		// A home as its status tells it: the cat of its icon, the bed sent as user_level.
		static JsonData OuchiInfo(User u) {
			var answer = new JsonData();
			answer.SetJsonType(JsonType.Object);
			if(u != null && u.State("icon_id") > 0) { answer["cats"] = List(new[] { new JsonData { ["id"] = u.State("icon_id") } }); }
			if(u != null && u.State("user_level") > 0) { answer["house"] = new JsonData { ["id"] = u.State("user_level") }; }
			return answer;
		}

		static JsonData Done() {
			return new JsonData { ["isSucceeded"] = true, ["errorInfo"] = "" };
		}

		static JsonData Copy(JsonData from) {
			var copy = new JsonData();
			copy.SetJsonType(JsonType.Object);
			foreach(string key in from.Keys) { copy[key] = from[key]; }
			return copy;
		}

		static JsonData List(IEnumerable<JsonData> rows) {
			var list = new JsonData();
			list.SetJsonType(JsonType.Array);
			foreach(JsonData row in rows) { list.Add(row); }
			return list;
		}

		static int Int(string value) {
			return int.TryParse(value, out int n) ? n : 0;
		}

		static string Time(DateTime time) {
			return time.ToString("yyyy-MM-dd HH:mm:ss");
		}
	}
}
