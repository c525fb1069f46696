// Stand-ins for outside code that src/ calls and no registry serves: the script runtime's helpers
// (Boo.Lang.Runtime), the glitch image effect, the ad service and the leaderboard
// service. Plain replacements: nothing is drawn, no ad or network service is reached.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static float UnboxSingle (object o) { return Convert.ToSingle (o); }
		/// <summary>Numeric values compare by value, so a boxed int 2 equals 2.</summary>
		public static bool EqualityOperator (object a, object b)
		{
			if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string))
				return Convert.ToDouble (a) == Convert.ToDouble (b);
			return Equals (a, b);
		}
	}
}

/// <summary>The camera's glitch image effect: a renderer, so it only keeps its intensity.</summary>
public class GlitchEffect : UnityEngine.MonoBehaviour
{
	public float intensity;
}

/// <summary>The ad service: keeps and prints whether the banner shows.</summary>
public static class GoogleAdController
{
	public static bool BannerShown;
	public static int Changes;
	public static void ShowBanner () { BannerShown = true; Changes++; Console.WriteLine ("ad: banner shown"); }
	public static void HideBanner () { BannerShown = false; Changes++; Console.WriteLine ("ad: banner hidden"); }
}

/// <summary>The leaderboard sign-in service: keeps and prints the board asked for.</summary>
public class KTGameCenter
{
	static readonly KTGameCenter center = new KTGameCenter ();
	public string LastBoard;
	public static KTGameCenter SharedCenter () { return center; }
	public void ShowLeaderboard (string id) { LastBoard = id; Console.WriteLine ("leaderboard: " + id); }
}
