// Stand-in for the platform's social service (sign-in, achievements, leaderboard), with no service
// behind it: the player is signed out until localUser.Authenticate, and a report prints what was
// reported and answers success only while signed in.
using System;

namespace UnityEngine
{
	public static class Social
	{
		public static readonly LocalUser localUser = new LocalUser ();

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			Console.WriteLine ("Social: achievement " + achievementID + " at " + progress);
			callback (localUser.authenticated);
		}

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			Console.WriteLine ("Social: score " + score + " to " + board);
			callback (localUser.authenticated);
		}
	}

	public class LocalUser
	{
		public bool authenticated { get; private set; }

		public void Authenticate (Action<bool> callback)
		{
			authenticated = true;
			callback (true);
		}
	}
}
