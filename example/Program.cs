// The start: builds the scene, then runs frames from one typed command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	const string Help = "commands: wait SECONDS | key NAME [SECONDS] | tilt X Y Z | touch X Y [X2 Y2] | click TYPE.METHOD | background | foreground | show | quit";

	public static void Main()
	{
		Scene.Build();
		Host.Frame();
		Console.WriteLine(Help);
		string line;
		// The loop stops at end of input or at a line reading quit, with spaces allowed; only then
		// are PlayerPrefs saved.
		while((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Command(line);
		}
		PlayerPrefs.Save();
	}

	public static void Command(string line)
	{
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Parses token i in the invariant culture, so 0.5 reads the same in every locale; a
		// missing or bad token throws into the catch below.
		Func<int, float> number = i => float.Parse(a[i], CultureInfo.InvariantCulture);
		try
		{
			switch(a.FirstOrDefault())
			{
				case "wait":
					Host.Run(number(1));
					break;
				case "key":
					KeyCode key = Enum.Parse<KeyCode>(a[1]);
					// A third token holds the key for that many seconds; without one the key is
					// pressed for a single frame.
					if(a.Length > 2)
					{
						Input.HoldKey(key, true);
						Host.Run(number(2));
						Input.HoldKey(key, false);
					}
					else
					{
						Input.PressKey(key);
						Host.Frame();
					}
					break;
				case "tilt":
					Input.acceleration = new Vector3(number(1), number(2), number(3));
					Host.Frame();
					break;
				case "touch":
					Input.PressTouch(new Vector3(number(1), number(2), 0));
					Host.Frame();
					// Needs both X2 and Y2; a lone X2 is ignored, and the touch only presses and
					// releases at the first point.
					if(a.Length > 4)
					{
						Input.MoveTouch(new Vector3(number(3), number(4), 0));
						Host.Frame();
					}
					Input.ReleaseTouch();
					Host.Frame();
					break;
				case "click":
					string[] typeAndMethod = a[1].Split('.');
					// TYPE is looked up in Hud's assembly and METHOD must take no parameters; it
					// runs on the first object of that type found, and an unknown name or a
					// missing object throws.
					Type type = typeof(Hud).Assembly.GetType(typeAndMethod[0]);
					type.GetMethod(typeAndMethod[1], Type.EmptyTypes).Invoke(Object.FindObjectsOfType(type).First(), null);
					Host.Frame();
					break;
				case "background":
				case "foreground":
					Host.ApplicationPause(a[0] == "background");
					Host.Frame();
					break;
				case "show":
					Show();
					break;
				default:
					Console.WriteLine(Help);
					break;
			}
		}
		catch(Exception e)
		{
			// Invoke wraps the called method's exception, so the inner message is the one shown.
			Console.WriteLine((e.InnerException ?? e).Message + "\n" + Help);
		}
	}

	// Each active label, sprite, meter and texture: its path and what it shows.
	static void Show()
	{
		foreach(UIWidget w in Object.FindObjectsOfType(typeof(UIWidget)))
		{
			string path = w.name;
			for(Transform t = w.transform.parent; t != null; t = t.parent)
			{
				path = t.name + "/" + path;
			}
			UILabel label = w as UILabel;
			UITexture texture = w as UITexture;
			UISprite sprite = w as UISprite;
			// Any other widget is read as a UIBasicSprite fill, such as the doom meter, printed
			// with two decimals, so 0.333 shows as 0.33.
			string shows = label != null ? "\"" + label.text + "\"" : texture != null ? "texture " + (texture.mainTexture ? texture.mainTexture.name : "none") : sprite != null ? "sprite " + sprite.spriteName : "fill " + ((UIBasicSprite)w).fillAmount.ToString("0.00");
			Console.WriteLine(path + ": " + shows);
		}
	}
}
