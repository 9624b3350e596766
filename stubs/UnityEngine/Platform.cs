// Stand-in for the Unity engine's platform: time, input, PlayerPrefs, logging, resources, screen and application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now, real;
		public static float timeScale = 1;
		public static float deltaTime;
		public static int frameCount;

		public static float time
		{
			get { return (float)now; }
		}

		// Goes on while timeScale is 0.
		public static float realtimeSinceStartup
		{
			get { return (float)real; }
		}

		public static float unscaledDeltaTime
		{
			get { return Host.FrameTime; }
		}
	}

	public enum KeyCode
	{
		Space, A, D, UpArrow, RightArrow, DownArrow, LeftArrow
	}

	// One touch stands for the mouse; the host presses, moves and releases it, and sets keys and tilt.
	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
		static bool touchDown, touchUp;
		public static Vector3 acceleration;
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key) || pressed.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && touchDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && touchUp;
		}

		// Down for the next frame only.
		public static void PressKey(KeyCode key)
		{
			down.Add(key);
			pressed.Add(key);
		}

		public static void HoldKey(KeyCode key, bool hold)
		{
			if(hold)
			{
				down.Add(key);
				held.Add(key);
			}
			else
			{
				held.Remove(key);
			}
		}

		public static void PressTouch(Vector3 at)
		{
			mousePosition = at;
			touchDown = true;
		}

		public static void MoveTouch(Vector3 to)
		{
			mousePosition = to;
		}

		public static void ReleaseTouch()
		{
			touchUp = true;
		}

		internal static void EndFrame()
		{
			down.Clear();
			pressed.Clear();
			touchDown = touchUp = false;
		}

		internal static void Reset()
		{
			EndFrame();
			held.Clear();
			acceleration = mousePosition = Vector3.zero;
		}
	}

	// Kept in one text file of key=value lines, so values survive a restart.
	public static class PlayerPrefs
	{
		static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "doom-meter", "PlayerPrefs.txt");
		static Dictionary<string, int> values;

		// Reads the prefs from this file from now on.
		public static void Load(string path)
		{
			file = path;
			values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		static Dictionary<string, int> Values
		{
			get
			{
				if(values == null)
				{
					Load(file);
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug
	{
		// A release player.
		public static bool isDebugBuild
		{
			get { return false; }
		}

		public static void Log(object message)
		{
			Console.WriteLine("[Log] " + message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("[Warning] " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("[Error] " + message);
		}
	}

	public static class Resources
	{
		// Finds Resources/<path>.* beside the program; nothing is decoded.
		public static Object Load(string path, Type type)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			if(!Directory.Exists(dir) || Directory.GetFiles(dir, path + ".*").Length == 0)
			{
				return null;
			}
			Object asset = (Object)Activator.CreateInstance(type);
			asset.name = path;
			return asset;
		}
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
		public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };
	}

	public enum NetworkReachability
	{
		NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		internal static NetworkReachability? reachability;

		// Read from the machine's network interfaces unless set.
		public static NetworkReachability internetReachability
		{
			get
			{
				if(reachability.HasValue)
				{
					return reachability.Value;
				}
				bool up = NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
				return up ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			}
			set { reachability = value; }
		}

		// Writes the address; nothing is opened.
		public static void OpenURL(string url)
		{
			Console.WriteLine("[OpenURL] " + url);
		}
	}

	public enum FullScreenMovieControlMode
	{
		CancelOnInput
	}

	public enum FullScreenMovieScalingMode
	{
		AspectFill
	}

	public static class Handheld
	{
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Console.WriteLine("[Movie] " + path);
		}
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	public class HideInInspector : Attribute
	{
	}
}
