// Stand-in for the Unity engine API: the player loop (frames, time, input, screen, levels,
// resources, saved values) and the hooks that the host program drives it with.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>What the Unity player does around the scripts; the host program drives it.</summary>
	public static class Engine
	{
		internal static List<GameObject> s_objects = new List<GameObject>();
		internal static List<Object> s_destroyQueue = new List<Object>();
		internal static bool s_building;
		internal static string s_pendingLevel;
		static Dictionary<string, Object> s_resources = new Dictionary<string, Object>();

		/// <summary>The fixed time step of one frame, in seconds.</summary>
		public static float step = 0.02f;
		/// <summary>Builds the named level's objects (called between BeginBuild and the Awakes).</summary>
		public static Action<string> levelBuilder;
		/// <summary>Makes a placeholder asset for a Resources path nothing was registered under.</summary>
		public static Func<string, Type, Object> placeholderMaker;
		/// <summary>Receives every line that the scripts log.</summary>
		public static Action<string> logger = Console.WriteLine;
		public static bool quit;
		public static string loadedLevel = "";
		public static int frameCount;

		/// <summary>While set, new objects and components wait for the level's Awakes.</summary>
		public static bool building { get { return s_building; } set { s_building = value; } }
		public static IEnumerable<GameObject> objects { get { return s_objects.ToArray(); } }

		/// <summary>Forgets everything: objects, assets, time, input and saved values.</summary>
		public static void Reset()
		{
			s_objects.Clear(); s_destroyQueue.Clear(); s_resources.Clear();
			s_pendingLevel = null; quit = false; loadedLevel = ""; frameCount = 0;
			Time.time = 0; Input.Clear(); PlayerPrefs.DeleteAll(); Physics.Reset();
			Screen.width = 320; Screen.height = 480; Screen.s_orientation = ScreenOrientation.Portrait;
			Application.platform = RuntimePlatform.Android;
			GUI.matrix = Matrix4x4.identity; GUI.color = Color.white; GUI.contentColor = Color.white;
			Handheld.vibrations = 0;
			Random.seed = 1;
		}

		internal static void Log(string line) { if (logger != null) logger(line); }

		/// <summary>Registers an asset (a prefab tree, a texture, a clip...) under a Resources path.</summary>
		public static void Register(string path, Object asset)
		{
			GameObject go = asset as GameObject;
			if (go != null) MakeAsset(go);
			s_resources[path] = asset;
		}
		static void MakeAsset(GameObject go)
		{
			go.m_asset = true;
			s_objects.Remove(go);
			foreach (Transform t in go.transform) MakeAsset(t.gameObject);
		}
		internal static Object LoadResource(string path, Type type)
		{
			Object o;
			if (!s_resources.TryGetValue(path, out o) && placeholderMaker != null)
			{
				o = placeholderMaker(path, type);
				if (o != null) Register(path, o);
			}
			return o != null && (type == null || type.IsInstanceOfType(o)) ? o : null;
		}

		/// <summary>Loads a level now: the host builds it, then its objects wake.</summary>
		public static void LoadLevel(string name)
		{
			foreach (GameObject go in s_objects.ToArray())
				if (go.transform.parent == null && !go.m_keep) DestroyNow(go);
			Input.s_text = null;
			GUI.lastTextField = null;
			loadedLevel = name;
			s_building = true;
			try { if (levelBuilder != null) levelBuilder(name); }
			finally { s_building = false; }
			foreach (GameObject go in s_objects.ToArray()) AwakeTree(go);
		}
		static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.m_components.ToArray())
				if (c is MonoBehaviour && !((MonoBehaviour)c).m_awoken) Awake((MonoBehaviour)c);
		}
		internal static void Awake(MonoBehaviour b)
		{
			b.m_awoken = true;
			Call(b, "Awake");
		}

		/// <summary>Runs one frame: physics, Start, Update, LateUpdate, OnGUI, then the destroys and level loads it asked for.</summary>
		public static void Frame()
		{
			Time.deltaTime = step;
			Time.time += step;
			frameCount++;
			Physics.Step(step);
			RunPhase("Start");
			RunPhase("Update");
			RunPhase("LateUpdate");
			GUI.s_draws.Clear();
			GUI.lastTextField = null;
			RunPhase("OnGUI");
			EndFrame();
			Input.EndFrame();
		}
		static void RunPhase(string phase)
		{
			foreach (GameObject go in s_objects.ToArray())
			{
				foreach (Component c in go.m_components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.m_destroyed || !b.enabled || !go.activeInHierarchy) continue;
					if (!b.m_awoken) Awake(b);
					if (phase == "Start")
					{
						if (!b.m_started) { b.m_started = true; Call(b, "Start"); }
					}
					else if (b.m_started) Call(b, phase);
				}
			}
		}
		static void EndFrame()
		{
			while (s_destroyQueue.Count > 0)
			{
				Object[] list = s_destroyQueue.ToArray();
				s_destroyQueue.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
			if (s_pendingLevel != null)
			{
				string name = s_pendingLevel;
				s_pendingLevel = null;
				LoadLevel(name);
			}
		}
		internal static void DestroyNow(Object o)
		{
			if (o.m_destroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform t in go.transform) DestroyNow(t.gameObject);
				if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
				go.transform.m_parent = null;
				foreach (Component c in go.m_components) c.m_destroyed = true;
				go.m_destroyed = true;
				s_objects.Remove(go);
			}
			else if (!(o is Transform))
			{
				Component c = (Component)o;
				c.gameObject.m_components.Remove(c);
				c.m_destroyed = true;
			}
		}

		// ---- messages ----
		static Dictionary<string, MethodInfo[]> s_methods = new Dictionary<string, MethodInfo[]>();
		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (!s_methods.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
							list.Add(m);
				found = list.ToArray();
				s_methods[key] = found;
			}
			return found;
		}
		static void Call(MonoBehaviour b, string name)
		{
			foreach (MethodInfo m in Methods(b.GetType(), name))
				if (m.GetParameters().Length == 0) { Invoke(m, b, null); return; }
		}
		static void Invoke(MethodInfo m, object target, object[] args)
		{
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}

		/// <summary>Calls every method of that name on the object's behaviours, as SendMessage does.</summary>
		internal static bool Send(GameObject go, string name, object value, bool hasValue, bool requireReceiver)
		{
			bool sent = false;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.m_destroyed) continue;
				MethodInfo[] ms = Methods(b.GetType(), name);
				MethodInfo one = Array.Find(ms, m => m.GetParameters().Length == 1);
				MethodInfo none = Array.Find(ms, m => m.GetParameters().Length == 0);
				if (hasValue && one != null)
				{
					Type p = one.GetParameters()[0].ParameterType;
					object arg = value;
					if (value != null && !p.IsInstanceOfType(value) && value is IConvertible) arg = Convert.ChangeType(value, p);
					Invoke(one, b, new object[] { arg });
				}
				else if (none != null) Invoke(none, b, null);
				else if (one != null) Invoke(one, b, new object[] { value });
				else continue;
				sent = true;
			}
			if (!sent && requireReceiver) Log("SendMessage " + name + " has no receiver!");
			return sent;
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool building = s_building;
			s_building = true;
			GameObject root = CloneTree(src, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			s_building = building;
			root.name = src.name + "(Clone)";
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			if (!building) foreach (Object o in map.Keys) if (o is GameObject) AwakeTree((GameObject)map[o]);
			return map[original];
		}
		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag; go.layer = src.layer; go.active = src.active;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.m_localPosition = src.transform.m_localPosition;
			go.transform.m_localRotation = src.transform.m_localRotation;
			go.transform.m_localEuler = src.transform.m_localEuler;
			go.transform.m_localScale = src.transform.m_localScale;
			foreach (Component c in src.m_components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				go.Attach(n);
				map[c] = n;
			}
			foreach (Transform t in src.transform)
			{
				GameObject child = CloneTree(t.gameObject, map);
				child.transform.m_parent = go.transform;
				go.transform.m_children.Add(child.transform);
			}
			return go;
		}
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			bool script = from is MonoBehaviour;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (script && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			if (to is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
		}
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out mapped) ? mapped : o;
			Array a = value as Array;
			if (a == null) return value;
			Array copy = (Array)a.Clone();
			for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		static Vector3 s_mouse;
		static bool s_held, s_prevHeld;
		static HashSet<KeyCode> s_keys = new HashSet<KeyCode>(), s_prevKeys = new HashSet<KeyCode>();
		internal static string s_text;

		/// <summary>Sets the pointer (screen pixels, from the bottom left) and whether it is pressed, for the next frame.</summary>
		public static void SetPointer(Vector3 position, bool pressed) { s_mouse = position; s_held = pressed; }
		/// <summary>Holds a key for the next frame.</summary>
		public static void HoldKey(KeyCode key) { s_keys.Add(key); }
		/// <summary>Text typed into the text field: its content becomes this.</summary>
		public static void Type(string text) { s_text = text; }
		internal static void EndFrame() { s_prevHeld = s_held; s_prevKeys.Clear(); s_prevKeys.UnionWith(s_keys); s_keys.Clear(); }
		internal static void Clear() { s_mouse = Vector3.zero; s_held = s_prevHeld = false; s_keys.Clear(); s_prevKeys.Clear(); s_text = null; }

		public static Vector3 mousePosition { get { return s_mouse; } }
		/// <summary>
		/// Only button 0 is tracked, so any other button number gives false here and in
		/// GetMouseButtonUp below, unlike Unity, which also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_held && !s_prevHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !s_held && s_prevHeld; }
		public static bool GetKey(KeyCode key) { return s_keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key) && !s_prevKeys.Contains(key); }
	}

	public static class Screen
	{
		internal static ScreenOrientation s_orientation = ScreenOrientation.Portrait;
		public static int width = 320;
		public static int height = 480;
		public static ScreenOrientation orientation
		{
			get { return s_orientation; }
			set
			{
				bool wasWide = width > height;
				bool wide = value == ScreenOrientation.LandscapeLeft || value == ScreenOrientation.LandscapeRight;
				if (wide != wasWide) { int t = width; width = height; height = t; }
				s_orientation = value;
			}
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		/// <summary>The machine's language: that of the current UI culture (Korean, Chinese, Japanese, else English).</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				// Unity itself reports many more languages than these four, so a machine set to
				// French or German reads as English only in this stub.
				switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "ko": return SystemLanguage.Korean;
					case "zh": return SystemLanguage.Chinese;
					case "ja": return SystemLanguage.Japanese;
					default: return SystemLanguage.English;
				}
			}
		}
		public static void LoadLevel(string name) { Engine.s_pendingLevel = name; }
		/// <summary>
		/// This only sets a flag for the host to read, unlike a Unity player build, where Quit
		/// closes the application.
		/// </summary>
		public static void Quit() { Engine.quit = true; }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.LoadResource(path, null); }
		public static Object Load(string path, Type systemTypeInstance) { return Engine.LoadResource(path, systemTypeInstance); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_values = new Dictionary<string, object>();
		/// <summary>Where Save writes the values (one key=value a line); none keeps them in memory.</summary>
		public static string file;

		public static int GetInt(string key) { object v; return s_values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetInt(string key, int value) { s_values[key] = value; }
		public static string GetString(string key) { object v; return s_values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetString(string key, string value) { s_values[key] = value; }
		public static void DeleteAll() { s_values.Clear(); }
		public static void Save()
		{
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in s_values)
				lines.Add(kv.Key + (kv.Value is int ? "#" : "=") + kv.Value);
			File.WriteAllLines(file, lines);
		}
		/// <summary>Reads the values that Save wrote to file.</summary>
		public static void Load()
		{
			if (file == null || !File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				int i = line.IndexOfAny(new[] { '#', '=' });
				if (i <= 0) continue;
				if (line[i] == '#') s_values[line.Substring(0, i)] = int.Parse(line.Substring(i + 1));
				else s_values[line.Substring(0, i)] = line.Substring(i + 1);
			}
		}
	}

	public static class Handheld
	{
		public static int vibrations;
		/// <summary>
		/// Counts the calls for the host to show instead of vibrating the device as Unity does on
		/// handhelds.
		/// </summary>
		public static void Vibrate() { vibrations++; }
	}
}
