// Stand-in for the Unity engine: the lifecycle (Awake, OnEnable, Start, Update, LateUpdate),
// coroutines, Instantiate and Destroy, trigger messages and scene loading, run frame by frame by
// the host through Frame. Nothing is drawn and no time is waited for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>The host's side of the engine: it loads scenes, runs frames and feeds input.</summary>
	public static class Frame
	{
		/// <summary>One frame is this much game time, times Time.timeScale.</summary>
		public const float Length = 1f / 30f;

		/// <summary>Exceptions thrown by the scripts' messages; logged, as Unity does, and kept here.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>Raised after each scene load with the scene's name.</summary>
		public static event Action<string> Loaded;

		/// <summary>When set, the device's network state; else the machine's.</summary>
		public static NetworkReachability? Network;

		internal static Touch[] touches = new Touch[0];
		internal static bool mouse;
		static readonly List<GameObject> taps = new List<GameObject>();

		/// <summary>A clean engine: no objects, scenes, assets or saved values, time 0.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Engine.objects.ToList()) Engine.DestroyNow(go);
			Engine.Clear();
			SceneManager.scenes.Clear();
			Resources.assets.Clear();
			PlayerPrefs.Open(null);
			Time.Reset();
			Errors.Clear();
			Loaded = null;
			Network = null;
			touches = new Touch[0];
			mouse = false;
			taps.Clear();
			Application.level = -1;
		}

		/// <summary>Builds a prefab: objects made inside are assets, outside every scene.</summary>
		public static GameObject Asset(Func<GameObject> make)
		{
			Engine.makingAssets++;
			try { return make(); }
			finally { Engine.makingAssets--; }
		}

		/// <summary>Loads a scene of the build list at once.</summary>
		public static void Load(string scene)
		{
			Engine.pendingLoad = SceneManager.IndexOf(scene);
			Engine.DoLoad();
		}

		/// <summary>Logs an exception a script threw and keeps it in Errors; the game goes on, as in Unity.</summary>
		public static void Report(Exception e)
		{
			Errors.Add(e);
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void OnLoaded(string scene) { Loaded?.Invoke(scene); }

		/// <summary>The objects of the loaded scenes, in creation order.</summary>
		public static IEnumerable<GameObject> Objects { get { return Engine.objects.ToList(); } }

		/// <summary>OnMouseDown for the object, in the next frame.</summary>
		public static void Tap(GameObject go) { taps.Add(go); }

		/// <summary>Runs one frame with these touches and mouse button 0 held or not.</summary>
		public static void Step(bool mouseHeld = false, params Touch[] frameTouches)
		{
			touches = frameTouches;
			mouse = mouseHeld;
			Time.Advance(Length);
			foreach (GameObject go in taps.ToList())
				if (go.activeInHierarchy) Engine.SendAll(go, "OnMouseDown");
			taps.Clear();
			Engine.RunFrame();
			touches = new Touch[0];
			mouse = false;
		}

		/// <summary>Runs frames with no input for that much game time.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += Length) Step();
		}
	}

	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<GameObject> built = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static bool building;
		internal static int makingAssets;
		internal static int pendingLoad = -1;
		internal static int frameCount;

		internal static void Clear()
		{
			objects.Clear();
			built.Clear();
			coroutines.Clear();
			destroys.Clear();
			loads.Clear();
			overlaps.Clear();
			building = false;
			makingAssets = 0;
			pendingLoad = -1;
			frameCount = 0;
		}

		internal static void Register(GameObject go)
		{
			if (makingAssets > 0) { go.isAsset = true; return; }
			objects.Add(go);
			if (building) built.Add(go);
		}

		internal static void MakeAsset(GameObject go)
		{
			go.isAsset = true;
			objects.Remove(go);
			built.Remove(go);
			foreach (Transform child in go.transform.children) MakeAsset(child.gameObject);
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			var key = (type, name, args);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
			return methods[key] = found;
		}

		internal static void Send(MonoBehaviour mb, string message, object arg = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), message, arg == null ? 0 : 1);
			if (m == null) return;
			try { m.Invoke(mb, arg == null ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Frame.Report(e.InnerException); }
		}

		internal static void SendAll(GameObject go, string message, object arg = null)
		{
			foreach (Component c in go.components.ToList())
				if (c is MonoBehaviour mb && !mb.destroyed) Send(mb, message, arg);
		}

		internal static void Wake(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.awoken) return;
				mb.awoken = true;
				Send(mb, "Awake");
				if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
			}
			else c.OnWake();
		}

		/// <summary>An object became active: wake what never woke, enable what did.</summary>
		internal static void Activate(GameObject go)
		{
			if (building || go.isAsset) return;
			foreach (Component c in go.components.ToList())
			{
				if (c is MonoBehaviour mb && mb.awoken) { if (mb.enabled) Send(mb, "OnEnable"); }
				else Wake(c);
			}
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.activeSelf) Activate(child.gameObject);
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// Anything that is neither a GameObject nor a Component comes back as the same
			// instance here, unlike Unity, whose Instantiate returns a new copy of it, as for a
			// ScriptableObject.
			if (source == null) return original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			if (position != null)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			if (copy.activeInHierarchy) Activate(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.transform.SetParent(parent);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			if (!source.activeSelf) copy.SetActive(false);
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>
		/// Copies what Unity would serialize: a script's public fields, every field of a built-in
		/// component; references into the copied hierarchy point to the copies.
		/// </summary>
		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			if (source is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
			Assembly engine = typeof(Object).Assembly;
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields marked SerializeField are skipped here, unlike Unity, which
					// copies them into the clone.
					if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || !(f.IsPublic || t.Assembly == engine)) continue;
					f.SetValue(copy, Remap(f.GetValue(source), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			// A List or an instance of a serializable class comes back as the same reference, so
			// the clone shares it with the original, unlike Unity, which gives the clone its own
			// copy.
			return value;
		}

		// ---- Destroy ----

		internal static void QueueDestroy(Object obj, float t)
		{
			if (obj) destroys.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				go.transform.SetParent(null);
				// No OnDisable or OnDestroy message reaches the destroyed scripts here, unlike
				// Unity, which sends both.
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c && !(c is Transform))
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = name };
			if (Resume(co)) coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			coroutines.RemoveAll(co => co.owner == owner && co.methodName == name);
		}

		/// <summary>Runs the coroutine to its next yield; false once it has ended.</summary>
		static bool Resume(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Frame.Report(e); return false; }
			if (!more) return false;
			co.waiting = co.routine.Current;
			co.yieldFrame = frameCount;
			if (co.waiting is WaitForSeconds w) co.resumeAt = Time.now + w.seconds;
			return true;
		}

		static bool Ready(Coroutine co)
		{
			if (co.yieldFrame >= frameCount) return false;
			if (co.waiting is WaitForSeconds) return Time.now >= co.resumeAt - 1e-5;
			if (co.waiting is AsyncOperation op) return op.isDone;
			// Any other yielded value, such as a Coroutine or a nested IEnumerator, resumes on the
			// next frame here, unlike Unity, which waits for that coroutine to finish.
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (!coroutines.Contains(co)) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
				if (Ready(co) && !Resume(co)) coroutines.Remove(co);
			}
		}

		// ---- the frame ----

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.ToList().SelectMany(go => go.components.OfType<MonoBehaviour>().ToList());
		}

		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		internal static void RunFrame()
		{
			frameCount++;
			List<MonoBehaviour> waiting;
			while ((waiting = Behaviours().Where(mb => mb.awoken && !mb.started && Live(mb)).ToList()).Count > 0)
				foreach (MonoBehaviour mb in waiting)
					if (!mb.started && Live(mb)) { mb.started = true; Send(mb, "Start"); }
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Live(mb)) Send(mb, "Update");
			RunCoroutines();
			// Triggers are checked after Update and the coroutines here, unlike Unity, which runs
			// physics and its trigger messages in the fixed step before Update.
			RunTriggers();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Live(mb)) Send(mb, "LateUpdate");
			foreach (var due in destroys.Where(d => d.Value <= Time.now + 1e-5).ToList())
			{
				destroys.Remove(due);
				DestroyNow(due.Key);
			}
			if (pendingLoad >= 0) DoLoad();
		}

		static void RunTriggers()
		{
			List<Collider> colliders = objects.Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// Neither object needs a Rigidbody here, unlike Unity, which sends trigger
					// messages only when at least one of the two has one.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b)) now.Add((a, b));
				}
			foreach (var pair in now.Where(p => !overlaps.Contains(p)).ToList())
			{
				if (!pair.Item1.destroyed && !pair.Item2.destroyed) SendAll(pair.Item1.gameObject, "OnTriggerEnter", pair.Item2);
				if (!pair.Item1.destroyed && !pair.Item2.destroyed) SendAll(pair.Item2.gameObject, "OnTriggerEnter", pair.Item1);
			}
			foreach (var pair in overlaps.Where(p => !now.Contains(p)).ToList())
			{
				if (!pair.Item1.destroyed) SendAll(pair.Item1.gameObject, "OnTriggerExit", pair.Item2);
				if (!pair.Item2.destroyed) SendAll(pair.Item2.gameObject, "OnTriggerExit", pair.Item1);
			}
			overlaps = now;
		}

		// ---- scenes ----

		internal static void DoLoad()
		{
			int index = pendingLoad;
			pendingLoad = -1;
			foreach (GameObject go in objects.ToList())
				if (go.transform.parent == null && !go.keep) DestroyNow(go);
			Application.level = index;
			building = true;
			built.Clear();
			try { SceneManager.scenes[index].Value(); }
			finally { building = false; }
			foreach (GameObject go in built.ToList())
				if (go.activeInHierarchy && !go.isAsset)
					foreach (Component c in go.components.ToList()) Wake(c);
			built.Clear();
			Frame.OnLoaded(SceneManager.scenes[index].Key);
			foreach (AsyncOperation op in loads) op.isDone = true;
			loads.Clear();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>The build list: each scene's name and the host's function that builds its objects.</summary>
	public static class SceneManager
	{
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();

		public static void Register(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		internal static int IndexOf(string name)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0) throw new ArgumentException("Scene '" + name + "' is not in the build list: " + string.Join(", ", scenes.Select(s => s.Key)) + ".");
			return index;
		}
	}
}
