using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the scene of the start anew, with fresh statics, its own PlayerPrefs and a fixed seed.
public abstract class GameTest : IDisposable
{
	protected StringWriter output = new StringWriter();
	TextWriter console = Console.Out;

	protected GameTest()
	{
		foreach(Type type in typeof(Hud).Assembly.GetTypes().Concat(typeof(Host).Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters))
		{
			foreach(FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
			{
				field.SetValue(null, null);
			}
			if(type.TypeInitializer != null)
			{
				// Runs the static initializer again; a reflection call to it would not.
				DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
				ILGenerator il = rerun.GetILGenerator();
				il.Emit(OpCodes.Call, type.TypeInitializer);
				il.Emit(OpCodes.Ret);
				rerun.Invoke(null, null);
			}
		}
		Host.Reset();
		PlayerPrefs.Load(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs"));
		Random.InitState(1);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Console.SetOut(output);
		Scene.Build();
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	protected static void Do(params string[] commands)
	{
		foreach(string command in commands)
		{
			Program.Command(command);
		}
	}

	// Runs frames until the condition holds, for at most that long.
	protected static bool Until(Func<bool> condition, float seconds = 10)
	{
		for(int i = 0; i < seconds * 60 && !condition(); i++)
		{
			Host.Frame();
		}
		return condition();
	}

	protected static T Find<T>() where T : Object
	{
		return Object.FindObjectsOfType(typeof(T)).OfType<T>().FirstOrDefault();
	}

	protected int Lines(string text)
	{
		return output.ToString().Split('\n').Count(l => l.Contains(text));
	}

	protected static void NoBombs()
	{
		GameConstants.enemyChances[EnemyType.Bomb] = 0;
	}

	// Past the splash and the tutorial, then the doom tap starts a round.
	protected static void StartRound()
	{
		Do("wait 3.1", "key Space", "key UpArrow", "wait 1", "key Space");
	}

	// Taps outside the sweet spot.
	protected static void Miss()
	{
		Until(() => !ProjectDoomHud.instance.TappingRange());
		Do("key Space");
	}

	protected static void Lose()
	{
		Miss();
		Miss();
		Miss();
		Do("wait 0.1");
	}
}
