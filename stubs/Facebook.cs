// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in service: the login logs this stand-in's player in at
// once; posted scores are kept, and "/app/scores" answers with them and with the other players' scores read from
// fb_players.txt beside the program, in the shapes of the real SDK.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
	public enum HttpMethod { GET, POST }

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface IGraphResult : IResult
	{
	}

	class GraphResult : IGraphResult
	{
		public string Error { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string UserId { get; internal set; }
	}

	public static class FB
	{
		/// <summary>The other players: lines of id, name and score.</summary>
		public static string PlayersFile = Path.Combine(AppContext.BaseDirectory, "fb_players.txt");
		static bool initialized;
		static Dictionary<string, long> posted = new Dictionary<string, long>();

		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void Init()
		{
			initialized = true;
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions)
		{
			CheckInit();
			AccessToken.CurrentAccessToken = new AccessToken { UserId = "0" };
			Debug.Log("Facebook: logged in as Player with " + string.Join(", ", permissions));
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		/// <summary>POST "/me/scores" keeps the player's score; GET "/app/scores" lists every player's, highest first.</summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
		{
			CheckInit();
			GraphResult result = new GraphResult();
			if (!IsLoggedIn)
				result.Error = "An active access token must be used";
			else if (query == "/me/scores" && method == HttpMethod.POST)
			{
				posted[AccessToken.CurrentAccessToken.UserId] = long.Parse(formData["score"]);
				result.ResultDictionary = new Dictionary<string, object> { { "success", true } };
			}
			else if (query == "/app/scores" && method == HttpMethod.GET)
			{
				IEnumerable<(string id, string name, long score)> players = File.ReadAllLines(PlayersFile).Where(l => l.Length > 0 && l[0] != '#')
					.Select(l => l.Split(' ')).Select(p => (p[0], p[1], long.Parse(p[2])));
				players = players.Concat(posted.Select(p => (p.Key, "Player", p.Value)));
				result.ResultDictionary = new Dictionary<string, object> { { "data", players.OrderByDescending(p => p.score).Select(p => (object)new Dictionary<string, object> {
					{ "score", p.score }, { "user", new Dictionary<string, object> { { "id", p.id }, { "name", p.name } } } }).ToList() } };
			}
			else
				result.Error = "Unsupported request " + method + " " + query;
			callback(result);
		}

		static void CheckInit()
		{
			if (!initialized) throw new InvalidOperationException("FB.Init() has not been called");
		}
	}
}
