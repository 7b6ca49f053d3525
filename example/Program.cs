// The start: plays the engine's part for one of the game's scenes, on the stand-ins in stubs/.
// Given statistics, it signs in on the statistics stand-in with them; it builds the scene, then reads
// typed lines, runs a frame after each, and prints what changed (README: "The example").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Drives one scene from typed lines, printing after each frame only the snapshot keys whose values
/// changed.
/// </summary>
static class Program
{
	/// <summary>
	/// Engine classes whose statics join the scripts' statics in each snapshot.
	/// </summary>
	static readonly Type[] Settings = { typeof(Application), typeof(Screen), typeof(QualitySettings), typeof(RenderSettings), typeof(PlayerPrefs), typeof(GUI) };
	static Dictionary<string, string> shown = new Dictionary<string, string>();

	static void Main(string[] args)
	{
		// Lets float.Parse and TryParse in Scene read numbers such as 0.5 the same way on any
		// locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Arguments after the scene name are NAME=VALUE statistics; without any, no sign-in
		// happens and snapshots hold no statistics keys.
		if (args.Length > 1)
			Scene.SignIn(args.Skip(1));
		Load(args.Length > 0 ? args[0] : "MainMenu");
		// Every line, even a failed load, gets a frame and a printout, so a working load runs two
		// frames.
		for (string line; (line = Console.ReadLine()) != null;)
		{
			if (line.StartsWith("load "))
				Load(line.Substring(5).Trim());
			else
				Scene.Run(line.Trim());
			Engine.Frame();
			Show();
		}
	}

	static void Load(string scene)
	{
		if (!Scene.Exists(scene))
		{
			Console.WriteLine(scene + ": that scene is not part of this project");
			return;
		}
		Scene.Build(scene);
		// Baselined before the first frame, so the printout shows what that frame changed, not
		// what the build set.
		shown = Snapshot();
		Console.WriteLine("Loaded " + scene);
		Engine.Frame();
		Show();
	}

	/// <summary>What the scene shows now: statics of the scripts and settings, each object's active state,
	/// each script's fields, each engine part's fields, and the statistics the server holds.</summary>
	static Dictionary<string, string> Snapshot()
	{
		var now = new Dictionary<string, string>();
		// Keys look like Screen.width; delegate fields are skipped and properties count only with
		// a public getter.
		foreach (Type t in typeof(MENU).Assembly.GetTypes().Where(t => t.Namespace == null && !t.IsNested && !t.Name.Contains('<')).Concat(Settings))
			foreach (MemberInfo m in t.GetMembers(Scene.Any | BindingFlags.Static).Where(m => !m.Name.Contains('<')))
				if (m is FieldInfo f && !typeof(Delegate).IsAssignableFrom(f.FieldType))
					Walk(now, t.Name + "." + m.Name, f.GetValue(null), 0);
				else if (m is PropertyInfo p && p.GetMethod != null && p.GetMethod.IsPublic)
					Walk(now, t.Name + "." + m.Name, p.GetValue(null), 0);
		foreach (GameObject g in Engine.objects)
		{
			string key = g.name;
			// Same-named objects are numbered in scene order: three called Panel give Panel,
			// Panel#2 and Panel#3.
			for (int n = 2; now.ContainsKey(key + ".active"); n++)
				key = g.name + "#" + n;
			now[key + ".active"] = g.activeSelf.ToString();
			// With a script on the object, engine parts are keyed object.Part.field, otherwise
			// object.field.
			bool scripted = g.GetComponents<MonoBehaviour>().Any(b => b.GetType().Namespace == null);
			foreach (Component c in g.GetComponents<Component>())
				if (c.GetType().Namespace == null)
				{
					// Fields from the script's type up to MonoBehaviour, private ones included,
					// keyed by the script's type name.
					for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(Scene.Any | BindingFlags.Instance))
							Walk(now, c.GetType().Name + "." + f.Name, f.GetValue(c), 0);
					now[c.GetType().Name + ".enabled"] = ((Behaviour)c).enabled.ToString();
				}
				else
				{
					string part = scripted ? key + "." + c.GetType().Name : key;
					// Only fields declared on Component subclasses, so Transform's localPosition
					// is kept and Object's hideFlags is not.
					foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType.IsSubclassOf(typeof(Component))))
						Walk(now, part + "." + f.Name, f.GetValue(c), 0);
					if (c is Behaviour b)
						now[part + ".enabled"] = b.enabled.ToString();
				}
		}
		BrainCloudWrapper.GetBC().PlayerStatisticsService.ReadAllPlayerStats((json, _) =>
		{
			LitJson.JsonData statistics = LitJson.JsonMapper.ToObject(json)["data"]["statistics"];
			foreach (string name in statistics.Keys)
				now["statistics." + name] = statistics[name].ToString();
		});
		return now;
	}

	static void Walk(Dictionary<string, string> into, string key, object value, int depth)
	{
		// A live asset other than a GameObject or Component is opened one level through its
		// declared public properties, and is also recorded by name below.
		if (value is Object asset && asset && !(asset is GameObject || asset is Component) && depth == 0)
			foreach (PropertyInfo p in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				Walk(into, key + "." + p.Name, p.GetValue(value), 1);
		// Collections and the scripts' serializable classes nest at most three levels; a list of
		// two gives key.Count, key[0] and key[1].
		if (value is IDictionary dictionary && depth < 3)
			foreach (DictionaryEntry e in dictionary)
				Walk(into, key + "[" + e.Key + "]", e.Value, depth + 1);
		else if (value is IList list && depth < 3)
		{
			into[key + ".Count"] = list.Count.ToString();
			for (int i = 0; i < list.Count; i++)
				Walk(into, key + "[" + i + "]", list[i], depth + 1);
		}
		else if (value != null && value.GetType().IsDefined(typeof(SerializableAttribute)) && value.GetType().Assembly == typeof(MENU).Assembly && depth < 3)
			foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				Walk(into, key + "." + f.Name, f.GetValue(value), depth + 1);
		else if (value == null || value is Object || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum || value is Vector3 || value is Quaternion)
			into[key] = Scene.Format(value);
	}

	/// <summary>Prints what changed since the last frame, then loads a level a script asked for.</summary>
	static void Show()
	{
		Dictionary<string, string> now = Snapshot();
		foreach (var item in now)
			if (!shown.TryGetValue(item.Key, out string before) || before != item.Value)
				Console.WriteLine(item.Key + ": " + item.Value);
		// Only vanished .active keys are reported, as removed objects: Panel#2.active gives
		// "Panel#2: destroyed".
		foreach (string gone in shown.Keys.Where(k => k.EndsWith(".active") && !now.ContainsKey(k)))
			Console.WriteLine(gone.Substring(0, gone.Length - 7) + ": destroyed");
		shown = now;
		string level = Application.levelAsked;
		// Cleared first, because Load's own frame and Show may ask for another level and load it
		// in turn.
		Application.levelAsked = null;
		if (level != null)
		{
			Load(level);
			shown = Snapshot();
		}
	}
}
