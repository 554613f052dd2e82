using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// starts the game from scene 0 as the example does, after a reset of the engine and the game's statics
public static class Game
{
	public static List<string> log = new List<string>();

	public static void Start(params (string key, int value)[] prefs)
	{
		Engine.Reset();
		foreach (Type type in typeof(WorldController).Assembly.GetTypes())
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!field.IsLiteral && !field.IsInitOnly && !type.ContainsGenericParameters)
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
		Enemy.enemies = new List<Enemy>();
		log.Clear();
		Engine.output = log.Add;
		foreach (var pref in prefs) PlayerPrefs.SetInt(pref.key, pref.value);
		Scenes.Install();
		Engine.LoadLevel(0);
	}

	// menu, then a tap on the level, then scene 1
	public static void Play(int level, params (string key, int value)[] prefs)
	{
		var all = new List<(string, int)>(prefs) { ("Level" + level, 1), ("Mana", 500) };
		Start(all.ToArray());
		Tap("Levels/Level" + (level + 1));
		Engine.Run(7);
		Assert.NotNull(GameObject.Find("World"));
	}

	public static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		Assert.True(go != null, name + " not active");
		return go;
	}

	public static void Tap(string name) { Engine.Tap(Find(name)); }
	// a tap that opens a tower builder or tower menu, then its opening (0.2 s), as a player waits
	public static void Open(string name) { Tap(name); Engine.Run(0.2f); }
	public static string Text(string name) { return Find(name).GetComponent<Text>().text; }
	public static bool Active(string name) { return GameObject.Find(name) != null; }
}
