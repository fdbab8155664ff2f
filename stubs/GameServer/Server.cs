// Stands in for the game's server: a small HTTP server on the loopback address that answers the paths
// the game's web services call (user, history, main, ad, billing, line, twitter under ".../rest/"; the facebook
// routes are reached only when signed in to Facebook, which its stand-in never is).
// Users are kept in memory by their generateId; every request is kept as one line in Log
// ("METHOD PATH field=value ..."), and written to Output when one is set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer {

	public class Server {

		#region Constants
		/// <summary>The segment the game's paths share before the service name, e.g. ".../rest/user/login".</summary>
		private const string RestSegment = "/rest/";
		#endregion

		#region User
		private class User {
			public int UserId;
			public string GenerateId;
			public string PublicId;
			public string CountryCode;
			public string UserName;
			public int[] Ints = new int[10];
		}
		#endregion

		#region Members
		/// <summary>Every request, one line each, in the order they came.</summary>
		public readonly List<string> Log = new List<string>();

		/// <summary>Where each log line is also written; null writes nowhere.</summary>
		public TextWriter Output;

		/// <summary>Where the registered users are kept across starts (one tab-separated line each); null keeps them in memory.</summary>
		public string UsersFile;

		private readonly Dictionary<string, User> users = new Dictionary<string, User>();
		private HttpListener listener;
		private Thread thread;
		#endregion

		#region Start and stop
		/// <summary>
		/// Listens on 127.0.0.1 at the port (0 takes a free one) and returns the port.
		/// </summary>
		public int Start(int port) {
			if (port == 0) {
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}

			if (this.UsersFile != null && File.Exists(this.UsersFile)) {
				foreach (var line in File.ReadAllLines(this.UsersFile)) {
					var v = line.Split('\t');
					this.users[v[1]] = new User { UserId = int.Parse(v[0]), GenerateId = v[1], PublicId = v[2], CountryCode = v[3], UserName = v[4] };
				}
			}

			this.listener = new HttpListener();
			this.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			this.listener.Start();

			this.thread = new Thread(this.Listen);
			this.thread.IsBackground = true;
			this.thread.Start();
			return port;
		}

		public void Stop() {
			if (this.listener == null) {
				return;
			}
			this.listener.Close();
			this.thread.Join();
			this.listener = null;
		}

		private void Listen() {
			while (true) {
				HttpListenerContext context;
				try {
					context = this.listener.GetContext();
				} catch (HttpListenerException) {
					return;
				} catch (ObjectDisposedException) {
					return;
				}
				try {
					this.Answer(context);
				} catch (ObjectDisposedException) {
					return;
				} catch (HttpListenerException) {
					// The game gave up on this request.
				}
			}
		}
		#endregion

		#region Answer
		/// <summary>
		/// Logs the request and answers it with exactly one JSON object (no trailing newline), as the game
		/// only takes a body that starts with '{' and ends with '}'. An unknown path answers 404.
		/// </summary>
		private void Answer(HttpListenerContext context) {
			var request = context.Request;
			var fields = ReadFields(request);

			var line = new StringBuilder(request.HttpMethod + " " + request.Url.AbsolutePath);
			foreach (var field in fields) {
				line.Append(" " + field.Key + "=" + Uri.EscapeDataString(field.Value));
			}
			this.Write(line.ToString());

			var json = this.Reply(Route(request.Url.AbsolutePath), fields);
			var body = Encoding.UTF8.GetBytes(json ?? "not found");
			var response = context.Response;
			response.StatusCode = json == null ? 404 : 200;
			response.ContentType = json == null ? "text/plain" : "application/json; charset=utf-8";
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}

		/// <summary>The service name after ".../rest/", e.g. "user/login"; the whole path when there is no such segment.</summary>
		private static string Route(string path) {
			var index = path.IndexOf(RestSegment, StringComparison.Ordinal);
			return index < 0 ? path.Trim('/') : path.Substring(index + RestSegment.Length).TrimEnd('/');
		}

		private string Reply(string route, List<KeyValuePair<string, string>> fields) {
			User user;
			switch (route) {
				case "user/register":
					lock (this.users) {
						user = new User();
						user.UserId = this.users.Count + 1;
						user.GenerateId = Guid.NewGuid().ToString("N");
						user.PublicId = Guid.NewGuid().ToString("N").Substring(0, 8);
						user.CountryCode = Field(fields, "countryCode") ?? string.Empty;
						user.UserName = Field(fields, "userName") ?? string.Empty;
						this.users.Add(user.GenerateId, user);
						if (this.UsersFile != null) {
							File.AppendAllText(this.UsersFile, string.Join("\t", user.UserId, user.GenerateId, user.PublicId, user.CountryCode, user.UserName) + "\n");
						}
					}
					return UserJson(user);
				case "user/login":
					return UserJson(this.FindUser(fields));
				case "user/updateUserName":
					user = this.FindUser(fields);
					if (user != null) {
						user.UserName = Field(fields, "userName") ?? string.Empty;
					}
					return UserJson(user);
				case "main/loadMain":
					return Json("status", true, "eof", true, "count", 0, "result", true, "data", new object[0]);
				case "ad/loadAdTable":
					// One slot: the banner (AdSetting 1) is on and always draws variant 1, from stage 0.
					var banner = new Dictionary<string, object> { { "id", 1 }, { "active", 1 } };
					for (int i = 1; i <= 10; i++) {
						banner.Add("state" + i.ToString("00"), i == 1 ? 100 : 0);
					}
					for (int i = 1; i <= 5; i++) {
						banner.Add("string" + i.ToString("00"), string.Empty);
					}
					return Json("status", true, "eof", true, "list", new object[] { banner });
				case "billing/reflectPurchase":
					// A purchase is never confirmed, so the game never credits one.
					return Json("status", false, "eof", true);
				case "history/insertCommonHistory":
				case "history/addStageHistoryPlay":
				case "history/updateStageHistoryContinue":
				case "history/updateUserDailyHistory":
				case "line/sendMessage":
				case "twitter/tweet":
					return Json("status", true, "eof", true, "count", 0, "result", true);
			}

			// user/updateInt01 .. user/updateInt10 store the value of the field int01 .. int10.
			int number;
			if (route.StartsWith("user/updateInt", StringComparison.Ordinal) &&
				int.TryParse(route.Substring("user/updateInt".Length), out number) && number >= 1 && number <= 10) {
				user = this.FindUser(fields);
				int value;
				if (user != null && int.TryParse(Field(fields, "int" + number.ToString("00")), out value)) {
					user.Ints[number - 1] = value;
				}
				return UserJson(user);
			}

			return null;
		}
		#endregion

		#region Helpers
		private User FindUser(List<KeyValuePair<string, string>> fields) {
			var generateId = Field(fields, "generateId");
			User user = null;
			lock (this.users) {
				if (generateId != null) {
					this.users.TryGetValue(generateId, out user);
				}
			}
			return user;
		}

		/// <summary>
		/// The game's User object; an unknown user answers status false and an empty generateId,
		/// which makes the game register again.
		/// </summary>
		private static string UserJson(User user) {
			var found = user != null;
			var values = new List<object> {
				"status", found,
				"eof", true,
				"count", found ? 1 : 0,
				"result", found,
				"userId", found ? user.UserId : 0,
				"generateId", found ? user.GenerateId : string.Empty,
				"publicId", found ? user.PublicId : string.Empty,
				"countryCode", found ? user.CountryCode : string.Empty,
				"userName", found ? user.UserName : string.Empty,
			};
			for (int i = 0; i < 10; i++) {
				values.Add("int" + (i + 1).ToString("00"));
				values.Add(found ? user.Ints[i] : 0);
			}
			values.Add("resisteredId");
			values.Add(string.Empty);
			return Json(values.ToArray());
		}

		/// <summary>One JSON object from name, value pairs, in their order.</summary>
		private static string Json(params object[] pairs) {
			var map = new Dictionary<string, object>();
			for (int i = 0; i < pairs.Length; i += 2) {
				map.Add((string)pairs[i], pairs[i + 1]);
			}
			return JsonSerializer.Serialize(map);
		}

		private static string Field(List<KeyValuePair<string, string>> fields, string name) {
			foreach (var field in fields) {
				if (field.Key == name) {
					return field.Value;
				}
			}
			return null;
		}

		/// <summary>The fields of the query string and of a form-urlencoded body, in their order.</summary>
		private static List<KeyValuePair<string, string>> ReadFields(HttpListenerRequest request) {
			var text = request.Url.Query.TrimStart('?');
			if (request.HasEntityBody) {
				using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) {
					var body = reader.ReadToEnd();
					text = text.Length == 0 ? body : text + "&" + body;
				}
			}

			var fields = new List<KeyValuePair<string, string>>();
			foreach (var pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
				var index = pair.IndexOf('=');
				var name = index < 0 ? pair : pair.Substring(0, index);
				var value = index < 0 ? string.Empty : pair.Substring(index + 1);
				fields.Add(new KeyValuePair<string, string>(WebUtility.UrlDecode(name), WebUtility.UrlDecode(value)));
			}
			return fields;
		}

		private void Write(string line) {
			lock (this.Log) {
				this.Log.Add(line);
				if (this.Output != null) {
					this.Output.WriteLine(line);
					this.Output.Flush();
				}
			}
		}
		#endregion
	}
}
