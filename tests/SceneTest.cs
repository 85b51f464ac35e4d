using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts from a clean engine with the example's scenes and empty PlayerPrefs, on an
/// English system; it fails if a script threw.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected readonly List<string> Loaded = new List<string>();

	protected SceneTest()
	{
		Scenes.Setup();
		Frame.Loaded += scene => Loaded.Add(scene);
		System(CultureInfo.GetCultureInfo("en-US"));
	}

	protected static void System(CultureInfo culture)
	{
		CultureInfo.CurrentUICulture = culture;
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	protected static bool Shown(string name) { return GameObject.Find(name) != null; }

	protected static void Click(string name) { Assert.Null(Program.Command("click " + name)); }

	protected static void Tap(string name) { Assert.Null(Program.Command("tap " + name)); }

	protected static string TextOf(string name) { return Find<Text>(name).text; }

	/// <summary>A player who has played before, with these hero HP levels (1 where none is given).</summary>
	protected static void Returning(params int[] heroLevels)
	{
		PlayerPrefs.SetInt("isFirstPlay", 1);
		PlayerPrefs.SetInt("isSetLanguage", 1);
		PlayerPrefs.SetInt("Language", 1);
		for (int i = 0; i < 5; i++)
		{
			PlayerPrefs.SetInt("Hero" + i + "HpLV", heroLevels.Length > i ? heroLevels[i] : 1);
			PlayerPrefs.SetInt("Hero" + i + "AtkLV", 1);
		}
	}

	public virtual void Dispose()
	{
		Assert.Empty(Frame.Errors);
	}
}
