/*
 * Drives the game from a script: Main registers the scenes, loads the first one and steps its
 * first frame, then passes each non-blank input line to Command. Command splits a line into a
 * command word, the text after it and the numbers after it, then turns it into Frame calls:
 * running time, stepping frames with touches, or invoking buttons and tapping colliders found by
 * name through Active. It returns null on success and an error text otherwise, which Main prints
 * after the line. Show and Shown print the active objects and what each displays.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts a scene (Preload unless named) and runs its first frame, then reads commands from standard input, one a line:
/// wait, click, tap, touch, swipe, press, show.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// Both run before Frame.Load, so the first scene starts with every scene registered and
		// the prefs file open.
		Scenes.Setup();
		PlayerPrefs.Open("playerprefs.txt");
		// Subscribed before the first Load, so the starting scene's name is printed as well as
		// later ones.
		Frame.Loaded += scene => Console.WriteLine("scene: " + scene);
		// Only the first argument is used; any further arguments are ignored.
		try { Frame.Load(args.Length > 0 ? args[0] : "Preload"); }
		catch (ArgumentException e)
		{
			Console.WriteLine(e.Message);
			Environment.Exit(1);
		}
		// Runs the loaded scene's first frame before any command is read.
		Frame.Step();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			// The line is trimmed and known to be non-blank here, which Command relies on for its
			// first word.
			string error = Command(line.Trim());
			if (error != null) Console.WriteLine(line.Trim() + ": " + error);
		}
	}

	/// <summary>Carries out one command; returns why it couldn't, or null.</summary>
	public static string Command(string line)
	{
		// Splits on runs of spaces; word[0] exists only for non-blank text, so a blank line would
		// throw here.
		string[] word = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Keeps inner spaces, so "tap Main Camera" gives the name "Main Camera".
		string rest = line.Substring(word[0].Length).Trim();
		// Words that are not numbers become NaN, which the usage checks below reject.
		float[] n = word.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
		switch (word[0])
		{
			case "wait":
				if (n.Length != 1 || float.IsNaN(n[0])) return "usage: wait SECONDS";
				Frame.Run(n[0]);
				return null;
			case "click":
				// Takes the first active object with this name that has a Button; objects without
				// one are skipped.
				Button button = Active(rest).Select(go => go.GetComponent<Button>()).FirstOrDefault(b => b != null);
				if (button == null) return "no active button named " + rest;
				try { button.onClick.Invoke(); }
				catch (Exception e) { Frame.Report(e); }
				Frame.Step();
				return null;
			case "tap":
				GameObject target = Active(rest).FirstOrDefault(go => go.GetComponent<Collider>() != null);
				if (target == null) return "no active object with a collider named " + rest;
				Frame.Tap(target);
				Frame.Step();
				return null;
			case "touch":
				if (n.Length != 2 || n.Any(float.IsNaN)) return "usage: touch X Y";
				Frame.Step(false, Finger(n[0], n[1], TouchPhase.Began));
				Frame.Step(false, Finger(n[0], n[1], TouchPhase.Ended));
				return null;
			case "swipe":
				if (n.Length != 4 || n.Any(float.IsNaN)) return "usage: swipe X1 Y1 X2 Y2";
				Swipe(n[0], n[1], n[2], n[3]);
				return null;
			case "press":
				if (n.Length != 1 || float.IsNaN(n[0])) return "usage: press SECONDS";
				// With a frame length of 0.1 and "press 0.3", t can reach 0.29999998 after three
				// steps; the 1e-4 margin stops a fourth step.
				for (float t = 0; t < n[0] - 1e-4f; t += Frame.Length) Frame.Step(true);
				return null;
			case "show":
				Show();
				return null;
			default:
				return "unknown command (wait, click, tap, touch, swipe, press, show)";
		}
	}

	static System.Collections.Generic.IEnumerable<GameObject> Active(string name)
	{
		// Hidden objects and objects under hidden parents are left out, so click and tap cannot
		// reach them.
		return Frame.Objects.Where(go => go.name == name && go.activeInHierarchy);
	}

	static Touch Finger(float x, float y, TouchPhase phase)
	{
		return new Touch { position = new Vector2(x, y), phase = phase };
	}

	/// <summary>Down at the first point, moved over six frames, up at the second.</summary>
	public static void Swipe(float x1, float y1, float x2, float y2)
	{
		// Eight frames in all. For "swipe 0 0 60 120" the moved points are (10,20), (20,40) up to
		// (60,120), so the last move already sits on the end point.
		Frame.Step(false, Finger(x1, y1, TouchPhase.Began));
		for (int i = 1; i <= 6; i++)
			Frame.Step(false, Finger(x1 + (x2 - x1) * i / 6, y1 + (y2 - y1) * i / 6, TouchPhase.Moved));
		Frame.Step(false, Finger(x2, y2, TouchPhase.Ended));
	}

	static void Show()
	{
		Console.WriteLine("scene: " + Application.loadedLevelName + ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
		foreach (GameObject go in Frame.Objects.Where(o => o.activeInHierarchy))
		{
			string what = string.Join(", ", Shown(go));
			string path = go.name;
			// Prepends each parent's name; a Shield under Shield1 under HUD prints as
			// "HUD/Shield1/Shield".
			for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
			// Objects that show nothing are skipped.
			if (what.Length > 0) Console.WriteLine("  " + path + ": " + what);
		}
	}

	/// <summary>What the object shows: text, bar, sprites, animation, sound, particles, button, scale, and for a collider its tag and place on screen.</summary>
	static System.Collections.Generic.IEnumerable<string> Shown(GameObject go)
	{
		Text text = go.GetComponent<Text>();
		if (text != null) yield return "text \"" + text.text + "\"";
		Scrollbar bar = go.GetComponent<Scrollbar>();
		if (bar != null) yield return "bar " + bar.size.ToString("0.00", CultureInfo.InvariantCulture);
		SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
		if (sr != null && sr.sprite != null) yield return "sprite " + sr.sprite.name;
		Image image = go.GetComponent<Image>();
		if (image != null && image.sprite != null) yield return "image " + image.sprite.name;
		SkeletonAnimation skeleton = go.GetComponent<SkeletonAnimation>();
		if (skeleton != null && skeleton.AnimationName != null) yield return "animation " + skeleton.AnimationName;
		Animator animator = go.GetComponent<Animator>();
		if (animator != null && animator.state != null) yield return "animator " + animator.state;
		AudioSource audio = go.GetComponent<AudioSource>();
		if (audio != null && audio.clip != null)
			yield return "sound " + audio.clip.name + (audio.isPlaying ? " playing" : " stopped") + " volume " + audio.volume.ToString(CultureInfo.InvariantCulture);
		ParticleSystem particles = go.GetComponent<ParticleSystem>();
		if (particles != null) yield return "particles " + (particles.isPlaying ? "playing" : "stopped") + " at " + go.transform.position;
		if (go.GetComponent<Button>() != null) yield return "button";
		Vector3 scale = go.transform.localScale;
		// Compares exactly, so even 0.9999 is printed.
		if (scale.x != 1 || scale.y != 1 || scale.z != 1) yield return "scale " + scale + " at " + go.transform.position;
		Collider collider = go.GetComponent<Collider>();
		if (collider != null && go.tag != "Untagged") yield return "tag " + go.tag;
		if (collider != null && Camera.main != null)
		{
			// The screen point is rounded to whole pixels below.
			Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
			yield return string.Format(CultureInfo.InvariantCulture, "at screen ({0:0}, {1:0})", p.x, p.y);
		}
	}
}
