// Stand-in for the Google Play Games plugin: the platform's switches, and the empty multiplayer
// types that src/GooglePlayGames/BasicApi's delegates name. Signing in and scores go to Social.
using System;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static bool DebugLogEnabled;
		public static void Activate() { Console.WriteLine("PlayGamesPlatform activated"); }
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }
	public class TurnBasedMatch { }
}
