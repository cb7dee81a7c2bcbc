// The start: builds the named scene (menu, game or editor) and reads one command a line from
// standard input (see README): new, call, set, move, wait, key, show, prefs, scene, quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public const string PREFS_FILE = "game.prefs";

	public static int Main(string[] args)
	{
		string scene = args.Length > 0 ? args[0] : "menu";
		Scenes.Start(scene, Path.Combine(Environment.CurrentDirectory, PREFS_FILE));
		Console.WriteLine("scene " + scene + " ready");
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit")
				break;
			Console.Write(Driver.Execute(line));
		}
		PlayerPrefs.Save();
		return 0;
	}
}

public static class Driver
{
	static readonly Dictionary<object, int> s_seen = new Dictionary<object, int>();
	static readonly List<object> s_made = new List<object>();

	public static string Execute(string line)
	{
		string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return "";
		try
		{
			switch (words[0])
			{
				case "new": return New(words[1], words.Skip(2).ToArray());
				case "call": return Call(words[1], words.Skip(2).ToArray());
				case "set": return Set(words[1], words[2]);
				case "move": return Move(words[1], words.Skip(2).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray());
				case "wait": Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); return "";
				case "key": Host.ReleaseKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); Host.Frame(); return "";
				case "show": return Show(words[1]);
				case "prefs": return string.Concat(PlayerPrefs.All.Where(p => words.Length < 2 || p.Key.StartsWith(words[1])).Select(p => p.Key + " = " + p.Value + "\n"));
				case "scene": return Application.loadedLevelName + "\n";
				default: return "unknown command: " + words[0] + "\n";
			}
		}
		catch (Exception e)
		{
			return "error: " + (e is TargetInvocationException ? e.InnerException : e).Message + "\n";
		}
	}

	/// <summary>The script type of Type.member, and the member's name.</summary>
	static Type ScriptType(string target, out string member)
	{
		int dot = target.LastIndexOf('.');
		member = target.Substring(dot + 1);
		return GameType(target.Substring(0, dot));
	}

	static Type GameType(string name)
	{
		return typeof(Game).Assembly.GetType(name) ?? throw new ArgumentException("no type " + name);
	}

	/// <summary>The first active component of the type, else the newest object of it that <c>new</c> made.</summary>
	static object FirstActive(Type type)
	{
		return Host.Objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType)
			?? s_made.LastOrDefault(type.IsInstanceOfType) ?? throw new ArgumentException("no active " + type.Name);
	}

	/// <summary>True for members that the game's own types declare, not those of the stand-ins.</summary>
	static bool Declared(MemberInfo member)
	{
		return member.DeclaringType.Assembly == typeof(Game).Assembly;
	}

	/// <summary>Creates a plain script object (a blocker) through its public constructor, as the missing level layout would, and keeps it.</summary>
	static string New(string typeName, string[] args)
	{
		Type type = GameType(typeName);
		ConstructorInfo constructor = typeof(Component).IsAssignableFrom(type) ? null : type.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == args.Length);
		if (constructor == null)
			throw new ArgumentException("no constructor " + typeName);
		s_made.Add(constructor.Invoke(constructor.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray()));
		return "";
	}

	/// <summary>Calls a public Type.Method that the game's own type declares on the object FirstActive finds, as a button would.</summary>
	static string Call(string target, string[] args)
	{
		Type type = ScriptType(target, out string name);
		object component = FirstActive(type);
		MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public)
			.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length && Declared(m)) ?? throw new ArgumentException("no method " + target);
		object[] values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
		object result = method.Invoke(component, values);
		if (result is IEnumerator routine && component is MonoBehaviour behaviour)
			behaviour.StartCoroutine(routine);
		else if (result != null)
			return result + "\n";
		return "";
	}

	/// <summary>
	/// Sets a public field of a script, as the Inspector or the missing gameplay would: a static one
	/// on the type, else on the first active component of that type.
	/// </summary>
	static string Set(string target, string value)
	{
		Type type = ScriptType(target, out string name);
		FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
		if (field == null || !Declared(field))
			throw new ArgumentException("no field " + target);
		field.SetValue(field.IsStatic ? null : FirstActive(type), Convert(value, field.FieldType));
		return "";
	}

	/// <summary>Moves the object at the path, as a drag or a scroll would: its position, and a rect's anchoredPosition.</summary>
	static string Move(string path, float[] xyz)
	{
		Transform found = Find(path) ?? throw new ArgumentException(path + ": not found");
		found.position = new Vector3(xyz[0], xyz[1], xyz.Length > 2 ? xyz[2] : found.position.z);
		if (found is RectTransform rect)
			rect.anchoredPosition = new Vector2(xyz[0], xyz[1]);
		return "";
	}

	static object Convert(string text, Type type)
	{
		if (type.IsEnum)
			return Enum.Parse(type, text, true);
		return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	/// <summary>The object at the path (root name, then children) and what its components hold.</summary>
	static string Show(string path)
	{
		Transform found = Find(path);
		if (found == null)
			return path + ": not found\n";
		GameObject target = found.gameObject;
		string scale = found.localScale != new Vector3(1f, 1f, 1f) ? " scale " + found.localScale : "";
		StringBuilder text = new StringBuilder(path + ": " + (target.activeInHierarchy ? "active" : "inactive") + " at " + found.position + scale + "\n");
		foreach (Component c in target.components)
		{
			string held = Describe(c);
			if (held != null)
				text.Append("  " + c.GetType().Name + held + "\n");
		}
		return text.ToString();
	}

	static Transform Find(string path)
	{
		string[] parts = path.Split(new[] { '/' }, 2);
		GameObject root = Host.Objects.Where(go => go.transform.parent == null && go.name == parts[0]).OrderBy(go => go.activeInHierarchy ? 0 : 1).FirstOrDefault();
		return root == null ? null : (parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform);
	}

	static string Describe(Component c)
	{
		switch (c)
		{
			case Text t: return " \"" + t.text + "\"";
			case Image i: return " sprite=" + Name(i.overrideSprite ?? i.sprite) + " fill=" + i.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + " color=" + i.color;
			case Button b: return " interactable=" + b.interactable;
			case Animator a: return " triggers=[" + string.Join(", ", Since(a, a.triggers)) + "]";
			case AudioSource s: return " played=[" + string.Join(", ", Since(s, s.played)) + "]";
			case LineRenderer l: return " from " + l.positions[0] + " to " + l.positions[1] + " color=" + l.startColor;
			case BoxCollider2D b: return " enabled=" + b.enabled;
			case SpriteRenderer r: return " enabled=" + r.enabled + " sprite=" + Name(r.sprite) + " color=" + r.color;
			case Renderer r: return " layer=" + r.sortingLayerName;
			case RectTransform t when (Vector3)t.anchoredPosition != Vector3.zero || (Vector3)t.offsetMax != Vector3.zero:
				return " anchoredPosition=" + t.anchoredPosition + " offsetMax=" + t.offsetMax;
			case Transform _: return null;
			default: return "";
		}
	}

	static string Name(UnityEngine.Object o) { return o == null ? "none" : o.name; }

	static IEnumerable<string> Since(object owner, List<string> records)
	{
		s_seen.TryGetValue(owner, out int seen);
		s_seen[owner] = records.Count;
		return records.Skip(seen);
	}
}
