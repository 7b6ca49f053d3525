// The example's scene builder: builds a scene's objects from its .scene file as the engine's scene
// loading would, signs the player in, and runs typed lines on them (README: "The example").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scene
{
	/// <summary>The statistics the scripts read, each starting at 0 unless given as NAME=VALUE.</summary>
	public const string StatisticsRead = "ZOLOTO SEREBRO LVL LVL_Slider_max Details win lose M4A1S MP5 AWP m9 FiveSeven M1911 SG550 SVD AK74 Saiga Glock LuckyBox";
	internal const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
	static readonly Dictionary<string, int> lengths = new Dictionary<string, int>();

	/// <summary>Signs in on the statistics stand-in, the player's statistics given as NAME=VALUE.</summary>
	public static void SignIn(IEnumerable<string> statistics)
	{
		var server = BrainCloudWrapper.GetBC();
		server.SignIn();
		var start = StatisticsRead.Split(' ').ToDictionary(name => name, name => (object)0L);
		foreach (string[] stat in statistics.Select(a => a.Split('=')))
			start[stat[0]] = long.Parse(stat[1]);
		server.PlayerStatisticsService.IncrementPlayerStats(start);
	}

	/// <summary>Unloads the scene there is and builds this one; its first frame is not run yet.</summary>
	public static void Build(string scene)
	{
		Engine.Unload();
		lengths.Clear();
		string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, scene + ".scene"));
		foreach (string line in lines.Where(l => !l.StartsWith("#")))
			if (line.Contains("[] "))
				lengths[line.Split("[] ")[0]] = int.Parse(line.Split("[] ")[1]);
			else if (line.Contains(": "))
			{
				var go = new GameObject(line.Split(": ")[0]);
				foreach (string type in line.Split(": ")[1].Split(' '))
					go.AddComponent(TypeNamed(type));
			}
		foreach (MonoBehaviour script in Scripts())
			Fill(script, script.GetType().Name);
		foreach (string line in lines.Where(l => !l.StartsWith("#") && !l.Contains("[] ") && !l.Contains(": ")))
			Run(line);
	}

	public static bool Exists(string scene)
	{
		return File.Exists(Path.Combine(AppContext.BaseDirectory, scene + ".scene"));
	}

	/// <summary>Gives each empty reference field what the scene file would: a blank object named after it,
	/// or the scene's own script of that type; arrays and lists as long as the scene file says (else 1).</summary>
	static void Fill(object target, string path)
	{
		foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object value = f.GetValue(target);
			Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.IsGenericType ? f.FieldType.GetGenericArguments()[0] : null;
			if (element != null && Scened(element) && (value == null || ((IList)value).Count == 0))
			{
				int n = lengths.TryGetValue(f.Name, out int length) ? length : 1;
				var list = f.FieldType.IsArray ? (IList)Array.CreateInstance(element, n) : (IList)Activator.CreateInstance(f.FieldType);
				for (int i = 0; i < n; i++)
				{
					object item = Make(element, path + "." + f.Name + "[" + i + "]");
					if (f.FieldType.IsArray)
						list[i] = item;
					else
						list.Add(item);
				}
				f.SetValue(target, list);
			}
			else if (Scened(f.FieldType) && (value == null || value is Object o && !o))
				f.SetValue(target, Make(f.FieldType, path + "." + f.Name));
			else if (Scened(f.FieldType) && !(value is Object))
				Fill(value, path + "." + f.Name);
		}
	}

	static object Make(Type type, string name)
	{
		if (type == typeof(GameObject))
			return Engine.objects.FirstOrDefault(g => g.name == name) ?? new GameObject(name);
		if (typeof(Component).IsAssignableFrom(type))
		{
			Component own = type.Namespace == null ? Scripts().FirstOrDefault(type.IsInstanceOfType) : null;
			if (own != null)
				return own;
			var go = Engine.objects.FirstOrDefault(g => g.name == name) ?? new GameObject(name);
			Component c = go.GetComponent(type) ?? go.AddComponent(type);
			if (c is MonoBehaviour)
				Fill(c, type.Name);
			return c;
		}
		if (typeof(Object).IsAssignableFrom(type))
		{
			var asset = (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}
		object item = Activator.CreateInstance(type);
		Fill(item, name);
		return item;
	}

	/// <summary>What a scene file fills: engine objects and the scripts' own serializable classes.</summary>
	static bool Scened(Type type)
	{
		return typeof(Object).IsAssignableFrom(type) || type.IsClass && type.IsDefined(typeof(SerializableAttribute)) && type.Assembly == typeof(MENU).Assembly;
	}

	internal static IEnumerable<MonoBehaviour> Scripts()
	{
		return Engine.objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.GetType().Namespace == null);
	}

	static Type TypeNamed(string name)
	{
		return typeof(MENU).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && (t.Namespace == null || t.Namespace.StartsWith("UnityEngine")))
			?? throw new ArgumentException("unknown script " + name);
	}

	/// <summary>One typed line: key, prefs, path = value, path.Method [arguments], or a path to print.</summary>
	public static void Run(string line)
	{
		try
		{
			string[] words = line.Split(' ', 2);
			int eq = line.IndexOf(" = ");
			if (line.Length == 0 || line.StartsWith("#"))
				return;
			if (words[0] == "key")
				Engine.Hold(Enum.Parse<KeyCode>(words[1]));
			else if (words[0] == "prefs")
			{
				string name = words[1].Split(" = ")[0], value = words[1].Split(" = ")[1];
				if (int.TryParse(value, out int i))
					PlayerPrefs.SetInt(name, i);
				else if (float.TryParse(value, out float f))
					PlayerPrefs.SetFloat(name, f);
				else
					PlayerPrefs.SetString(name, value);
			}
			else if (eq > 0)
				Set(line.Substring(0, eq), line.Substring(eq + 3));
			else
				Call(words[0], words.Length > 1 ? words[1] : null);
		}
		catch (Exception e)
		{
			Console.WriteLine((e is TargetInvocationException ? e.InnerException : e).Message);
		}
	}

	/// <summary>The object a path names: a scene script or a type's statics, then fields, properties,
	/// [index] and the components beside a component (IMAGE_OFF.Image).</summary>
	static object Resolve(string path, out Type type)
	{
		string[] segments = path.Split('.');
		object target = Scripts().FirstOrDefault(s => s.GetType().Name == segments[0]);
		type = target?.GetType() ?? TypeNamed(segments[0]);
		foreach (string segment in segments.Skip(1))
		{
			target = Get(target, type, segment);
			type = target?.GetType();
		}
		return target;
	}

	static object Get(object target, Type type, string segment)
	{
		string name = segment.Split('[')[0];
		MemberInfo member = Member(type ?? throw new ArgumentException("nothing before " + name), name);
		object value = member is FieldInfo f ? f.GetValue(target) : member is PropertyInfo p ? p.GetValue(target)
			: (target as Component)?.gameObject.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == name)
			?? throw new ArgumentException("unknown field " + name + " in " + type.Name);
		return segment.Contains('[') ? ((IList)value)[int.Parse(segment.Split('[', ']')[1])] : value;
	}

	static MemberInfo Member(Type type, string name)
	{
		for (Type t = type; t != null; t = t.BaseType)
		{
			MemberInfo m = t.GetMember(name, Members | BindingFlags.DeclaredOnly).FirstOrDefault(x => x is FieldInfo || x is PropertyInfo);
			if (m != null)
				return m;
		}
		return null;
	}

	/// <summary>Sets a field or property; typing into an InputField or Text sets its text, a Slider its value.</summary>
	static void Set(string path, string text)
	{
		int dot = path.LastIndexOf('.');
		object owner = Resolve(path.Substring(0, dot), out Type type);
		string segment = path.Substring(dot + 1), name = segment.Split('[')[0];
		object current = Get(owner, type, segment);
		if (current is InputField || current is Text || current is Slider)
		{
			Set(path + (current is Slider ? ".value" : ".text"), text);
			return;
		}
		MemberInfo member = Member(type, name);
		Type memberType = member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;
		if (segment.Contains('['))
		{
			var list = (IList)Get(owner, type, name);
			Type element = memberType.IsArray ? memberType.GetElementType() : memberType.GetGenericArguments()[0];
			list[int.Parse(segment.Split('[', ']')[1])] = Parse(text, element);
		}
		else if (member is FieldInfo field)
			field.SetValue(owner, Parse(text, memberType));
		else
			((PropertyInfo)member).SetValue(owner, Parse(text, memberType));
	}

	/// <summary>Calls a method (a button, a message the host sends), its arguments split by spaces, the last
	/// taking the rest, and prints what it returns; a path that names no method is printed.</summary>
	static void Call(string path, string arguments)
	{
		int dot = path.LastIndexOf('.');
		string name = path.Substring(dot + 1);
		Type type = null;
		object owner = dot < 0 ? null : Resolve(path.Substring(0, dot), out type);
		var methods = type?.GetMethods(Members).Where(m => m.Name == name).ToList();
		if (methods == null || methods.Count == 0)
		{
			Console.WriteLine(path + ": " + Format(Resolve(path, out _)));
			return;
		}
		foreach (MethodInfo m in methods)
		{
			ParameterInfo[] parameters = m.GetParameters();
			string[] given = arguments == null ? new string[0] : arguments.Split(' ', parameters.Length);
			if (given.Length != parameters.Length)
				continue;
			object result = m.Invoke(m.IsStatic ? null : owner, parameters.Select((p, i) => Parse(given[i], p.ParameterType)).ToArray());
			if (m.ReturnType != typeof(void))
				Console.WriteLine(path + ": " + Format(result));
			return;
		}
		throw new ArgumentException("no " + name + " with those arguments");
	}

	/// <summary>A typed value: a number, true/false, text, an enum, (x, y, z), or for a collider the tag of a new one.</summary>
	static object Parse(string text, Type type)
	{
		if (type == typeof(string))
			return text;
		if (type == typeof(Vector3))
		{
			float[] v = text.Trim('(', ')').Split(',').Select(float.Parse).ToArray();
			return new Vector3(v[0], v[1], v[2]);
		}
		if (typeof(Component).IsAssignableFrom(type))
			return new GameObject(text) { tag = text }.AddComponent(type);
		return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	internal static string Format(object value)
	{
		return value is Object o ? (o ? o.name : "null") : value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
