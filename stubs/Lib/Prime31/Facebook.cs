// Stand-in for Prime31's Facebook class (the Graph API client) and its HTTPVerb enum: holds the access
// token and answers graph requests only with what a test armed for the path; any other path fails.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public enum HTTPVerb { GET, POST, PUT, DELETE }

	public class Facebook
	{
		private static Facebook _instance;
		private static readonly Dictionary<string, string> armedGraph = new Dictionary<string, string>();

		public static Facebook instance
		{
			get { return _instance ?? (_instance = new Facebook()); }
		}

		public string accessToken { get; set; }

		public bool debugRequests { get; set; }

		public void graphRequest(string path, HTTPVerb verb, Dictionary<string, object> parameters, Action<string, object> completionHandler)
		{
			string error;
			object result = Answer(path, out error);
			if(completionHandler != null)
			{
				completionHandler(error, result);
			}
		}

		/// <summary>Test only: the graph answer (JSON) for a path ("me" and "/me" are the same path).</summary>
		public static void ArmGraph(string path, string json)
		{
			armedGraph[Key(path)] = json;
		}

		/// <summary>Test only: forgets the token and every armed graph answer.</summary>
		public static void ResetStandIn()
		{
			_instance = null;
			armedGraph.Clear();
		}

		/// <summary>Parses the armed JSON anew on each call (nested Dictionary/List); an unarmed path gives an error.</summary>
		internal static object Answer(string path, out string error)
		{
			string json;
			if(!armedGraph.TryGetValue(Key(path), out json))
			{
				error = "graph request failed: no answer for " + path;
				return null;
			}
			error = null;
			return Json.decode(json);
		}

		private static string Key(string path)
		{
			return (path ?? string.Empty).TrimStart('/');
		}
	}
}
