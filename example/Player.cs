using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays the game as a player does: taps, typing, native messages and waiting, with the player
/// loop run in frames of game time between them.
/// </summary>
public class Player
{
	public const float Step = 1f / 30f;
	int shownLog = 0;

	/// <summary>Registers the scenes and starts the game at the start scene.</summary>
	public Player(string serverUrl, string dataPath)
	{
		Engine.Reset();
		ResetStatics();
		Application.persistentDataPath = dataPath;
		Scenes.ServerUrl = serverUrl;
		Scenes.Register();
		Application.LoadLevelAsync("Splash");
		Wait(5f);
	}

	static Dictionary<FieldInfo, object> firstValues;

	/// <summary>
	/// A fresh process: the game's static fields go back to the values they had at the first start
	/// (arrays and lists as copies, so that a change to one doesn't reach the next start).
	/// </summary>
	static void ResetStatics()
	{
		bool first = firstValues == null;
		if (first)
		{
			firstValues = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(ScriptHandler).Assembly.GetTypes())
			{
				if (t.IsGenericTypeDefinition || t.Name.Contains('<'))
				{
					continue;
				}
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsLiteral && !f.IsInitOnly)
					{
						firstValues[f] = Copy(f.GetValue(null));
					}
				}
			}
			return;
		}
		foreach (KeyValuePair<FieldInfo, object> kv in firstValues)
		{
			kv.Key.SetValue(null, Copy(kv.Value));
		}
	}

	static object Copy(object value)
	{
		if (value is Array array)
		{
			return array.Clone();
		}
		if (value is System.Collections.IList list && value.GetType().IsGenericType)
		{
			return Activator.CreateInstance(value.GetType(), list);
		}
		return value;
	}

	public static GameObject FindActive(string name, Func<GameObject, bool> fits = null)
	{
		return Engine.Objects.LastOrDefault(go => go != null && go.activeInHierarchy && go.name == name && (fits == null || fits(go)));
	}

	public bool Tap(string name)
	{
		GameObject go = FindActive(name, g => g.GetComponent<UIButton>() != null || g.GetComponent<UIToggle>() != null);
		if (go == null)
		{
			Console.WriteLine("no active button or toggle named " + name);
			return false;
		}
		UICamera.Tap(go);
		Wait(1f);
		return true;
	}

	public bool Type(string name, string text)
	{
		GameObject go = FindActive(name, g => g.GetComponent<UIInput>() != null);
		if (go == null)
		{
			Console.WriteLine("no active input named " + name);
			return false;
		}
		go.GetComponent<UIInput>().value = text;
		Wait(Step);
		return true;
	}

	public bool Send(string objectName, string method, string arg)
	{
		GameObject go = Engine.Objects.LastOrDefault(g => g != null && g.name == objectName);
		if (go == null)
		{
			Console.WriteLine("no object named " + objectName);
			return false;
		}
		if (arg == null)
		{
			go.SendMessage(method);
		}
		else
		{
			go.SendMessage(method, Argument(go, method, arg));
		}
		Wait(1f);
		return true;
	}

	/// <summary>The typed text as the method's parameter takes it (native code sends numbers too).</summary>
	static object Argument(GameObject go, string method, string arg)
	{
		foreach (Component c in go.GetComponents<Component>())
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.GetParameters().Length == 1)
			{
				return Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
			}
		}
		return arg;
	}

	public void Wait(float seconds)
	{
		Engine.Run(seconds, Step);
	}

	/// <summary>Every active label's text, in the order the scene holds them.</summary>
	public List<string> Labels()
	{
		List<string> texts = new List<string>();
		foreach (GameObject go in Engine.Objects.ToList())
		{
			if (go != null && go.activeInHierarchy)
			{
				UILabel label = go.GetComponent<UILabel>();
				if (label != null && !string.IsNullOrEmpty(label.text))
				{
					texts.Add(go.name + ": " + label.text);
				}
			}
		}
		return texts;
	}

	public string Show()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("scene: " + Application.loadedLevelName);
		sb.AppendLine("page: " + CONTROLLER.CurrentPage);
		foreach (string text in Labels())
		{
			sb.AppendLine("  " + text.Replace("\n", "\\n"));
		}
		sb.AppendLine("log:");
		for (int i = shownLog; i < Engine.Log.Count; i++)
		{
			sb.AppendLine("  " + Engine.Log[i]);
		}
		shownLog = Engine.Log.Count;
		return sb.ToString();
	}

	/// <summary>Runs one command line; false for quit.</summary>
	public bool Command(string line)
	{
		string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0)
		{
			return true;
		}
		switch (parts[0])
		{
		case "tap":
			Tap(string.Join(" ", parts.Skip(1)));
			break;
		case "type":
			Type(parts[1], parts.Length > 2 ? parts[2] : string.Empty);
			break;
		case "send":
			string[] args = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
			Send(args[1], args[2], args.Length > 3 ? args[3] : null);
			break;
		case "wait":
			Wait(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture));
			break;
		case "show":
			Console.Write(Show());
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine("commands: tap NAME, type NAME TEXT, send OBJECT METHOD [ARG], wait SECONDS, show, quit");
			break;
		}
		return true;
	}
}
