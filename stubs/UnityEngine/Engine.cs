// Stand-in for Unity's player loop (UnityEngine): not Unity. Engine is the host's side: it builds
// the scenes that the host registers, runs frames (fixed steps with physics, Update, coroutines,
// LateUpdate, OnRenderObject, destroys, scene loads) and calls the scripts' messages by name, as
// Unity does. Time, Application, SceneManager and Debug are here too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> s_Scene = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Live = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> s_Destroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
		static string s_PendingScene;
		static int s_Suspend;

		public static string SceneName { get; private set; }
		public static bool IsQuit { get; internal set; }
		/// <summary>Names of the clips played since the host last cleared it.</summary>
		public static readonly List<string> Played = new List<string>();
		/// <summary>Errors and exceptions logged since the last Reset.</summary>
		public static readonly List<string> Errors = new List<string>();

		public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

		/// <summary>Loads a scene at once (the host's first load); scripts use SceneManager.LoadScene.</summary>
		public static void LoadScene(string name)
		{
			foreach (var go in s_Scene.Where(g => g.transform.m_Parent is null && !g.m_DontDestroy).ToList()) DestroyNow(go);
			SceneName = name;
			s_Suspend++;
			s_Scenes[name]();
			s_Suspend--;
			foreach (var go in s_Scene.ToList()) RefreshObject(go);
		}

		/// <summary>Keeps an object and its children out of every scene, as a prefab asset.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.m_InScene = false;
			s_Scene.RemoveRef(go);
			foreach (var t in go.transform.m_Children) Prefab(t.gameObject);
			return go;
		}

		/// <summary>Destroys everything, kept objects too, and starts time, input and saves afresh.</summary>
		public static void Reset()
		{
			foreach (var go in s_Scene.Where(g => g.transform.m_Parent is null).ToList()) DestroyNow(go);
			s_Scene.Clear(); s_Live.Clear(); s_PendingStart.Clear(); s_Coroutines.Clear(); s_Destroys.Clear();
			s_PendingScene = null; SceneName = null; IsQuit = false;
			Played.Clear(); Errors.Clear(); Graphics.s_Drawn.Clear();
			Time.s_Time = Time.s_FixedTime = 0; Time.s_Frame = 0;
			Application.targetFrameRate = -1;
			Input.Clear();
			Physics.Clear();
			// Random is reseeded with 0 on every Reset, so every run draws the same numbers; Unity
			// seeds its generator afresh at startup.
			Random.s_Random = new System.Random(0);
			PlayerPrefs.s_Values = null;
		}

		public static void Frame()
		{
			Time.s_Frame++;
			Time.s_Time += Time.deltaTime;
			RunStarts();
			while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + 1e-6) {
				Time.s_FixedTime += Time.fixedDeltaTime;
				Time.s_InFixed = true;
				RunStarts();
				Broadcast("FixedUpdate");
				Physics.Step();
				Time.s_InFixed = false;
			}
			RunStarts();
			Broadcast("Update");
			foreach (var c in s_Coroutines.ToList()) {
				if (!c.m_Done && Time.s_Frame >= c.m_WaitFrame && Time.s_Time + 1e-6 >= c.m_WaitUntil) Step(c);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
			Broadcast("LateUpdate");
			Graphics.s_Drawn.Clear();
			Broadcast("OnRenderObject");
			foreach (var d in s_Destroys.Where(d => d.Value <= Time.s_Time + 1e-6).ToList()) {
				s_Destroys.Remove(d);
				DestroyNow(d.Key);
			}
			Input.EndFrame();
			if (s_PendingScene != null) {
				var name = s_PendingScene;
				s_PendingScene = null;
				LoadScene(name);
			}
		}

		internal static void RequestScene(string name)
		{
			// A scene name that was never registered throws at once here; Unity's
			// SceneManager.LoadScene instead logs an error and loads nothing.
			if (!s_Scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered.");
			s_PendingScene = name;
		}

		internal static IEnumerable<GameObject> ActiveObjects()
		{
			return s_Scene.Where(g => !g.m_Destroyed && g.activeInHierarchy);
		}
		internal static IEnumerable<Component> FindObjects(Type type)
		{
			return ActiveObjects().SelectMany(g => g.m_Components).Where(c => !c.m_Destroyed && type.IsInstanceOfType(c));
		}

		//----------------------------------------
		// Lifecycle: Awake and OnEnable when a component comes to life in an active object, OnDisable
		// when it goes, Start once before its first update.

		internal static void Refresh(GameObject root)
		{
			if (s_Suspend > 0 || !root.m_InScene || root.m_Destroyed) return;
			RefreshObject(root);
			foreach (var t in root.transform.m_Children.ToList()) Refresh(t.gameObject);
		}

		static void RefreshObject(GameObject go)
		{
			foreach (var c in go.m_Components.ToList()) {
				if (c is Behaviour b) RefreshOne(b);
			}
		}

		internal static void RefreshOne(Behaviour b)
		{
			var go = b.gameObject;
			if (s_Suspend > 0 || !go.m_InScene || b.m_Destroyed) return;
			bool live = go.activeInHierarchy;
			var mb = b as MonoBehaviour;
			if (live && !b.m_Awoken) {
				b.m_Awoken = true;
				if (mb is not null) {
					s_Live.Add(mb);
					s_PendingStart.Add(mb);
					Call(mb, "Awake");
				}
				live = go.activeInHierarchy;
			}
			bool on = live && b.m_Enabled && b.m_Awoken && !b.m_Destroyed;
			if (on != b.m_EnableCalled) {
				b.m_EnableCalled = on;
				b.OnSwitch(on);
				if (mb is not null) Call(mb, on ? "OnEnable" : "OnDisable");
			}
			if (!go.activeInHierarchy && mb is not null) StopCoroutines(mb, null);
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 8 && s_PendingStart.Count > 0; pass++) {
				foreach (var b in s_PendingStart.ToList()) {
					if (b.m_Destroyed) s_PendingStart.RemoveRef(b);
					if (!b.m_EnableCalled || b.m_Destroyed) continue;
					s_PendingStart.RemoveRef(b);
					b.m_Started = true;
					Call(b, "Start");
				}
			}
		}

		static void Broadcast(string message)
		{
			foreach (var b in s_Live.ToArray()) {
				if (b.m_Started && b.m_EnableCalled && !b.m_Destroyed) Call(b, message);
			}
		}

		/// <summary>Sends a message to every script on the object, enabled or not (physics messages).</summary>
		internal static void Send(GameObject go, string message, object arg)
		{
			if (go.m_Destroyed || !go.activeInHierarchy) return;
			foreach (var c in go.m_Components.ToList()) {
				if (c is MonoBehaviour b && b.m_Awoken && !b.m_Destroyed) Call(b, message, arg);
			}
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out var found)) return found;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType) {
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name);
			}
			return s_Methods[(type, name)] = found;
		}

		static void Call(MonoBehaviour b, string message, object arg = null)
		{
			var m = FindMethod(b.GetType(), message);
			if (m == null) return;
			try {
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}

		//----------------------------------------
		// Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { m_Owner = owner, m_Routine = routine };
			s_Coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try {
				more = c.m_Routine.MoveNext();
			}
			catch (Exception e) {
				Debug.LogException(e);
				more = false;
			}
			if (!more) {
				c.m_Done = true;
				return;
			}
			c.m_WaitFrame = Time.s_Frame + 1;
			c.m_WaitUntil = c.m_Routine.Current is WaitForSeconds w ? Time.s_Time + w.m_Seconds : 0;
		}

		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (var c in s_Coroutines) {
				if (c.m_Owner == owner && (routine == null || c.m_Routine == routine)) c.m_Done = true;
			}
		}

		//----------------------------------------
		// Instantiate and Destroy

		internal static Object Clone(Object original)
		{
			var go = original as GameObject ?? (original as Component)?.gameObject;
			if (go is null) return original.ShallowCopy();
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			s_Suspend++;
			var root = CloneTree(go, null, map);
			foreach (var pair in map) {
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, c.GetType(), map);
			}
			s_Suspend--;
			root.name = go.name + "(Clone)";
			root.transform.m_LocalPosition = go.transform.position;
			root.transform.m_LocalRotation = go.transform.rotation;
			Refresh(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, m_ActiveSelf = src.m_ActiveSelf };
			map[src] = go;
			map[src.transform] = go.transform;
			var t = go.transform;
			t.m_LocalPosition = src.transform.m_LocalPosition;
			t.m_LocalRotation = src.transform.m_LocalRotation;
			t.m_LocalScale = src.transform.m_LocalScale;
			t.m_Parent = parent;
			parent?.m_Children.Add(t);
			foreach (var c in src.m_Components) {
				if (c is Transform || c.m_Destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				if (c is Behaviour b) ((Behaviour)n).m_Enabled = b.m_Enabled;
				map[c] = n;
			}
			foreach (var child in src.transform.m_Children) CloneTree(child.gameObject, t, map);
			return go;
		}

		// Serialized fields (public or [SerializeField], not [NonSerialized]) are copied; references
		// into the cloned hierarchy point at the clone's own objects.
		static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map)
		{
			for (var t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !IsSerializable(f.FieldType)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
			}
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsArray) return IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			switch (v) {
			case null: return null;
			case Object o: return map.TryGetValue(o, out var m) ? m : o;
			case string _: return v;
			case ValueType _: return v;
			case Array a: {
				var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			case IList list: {
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in list) copy.Add(CopyValue(e, map));
				return copy;
			}
			default: {
				var type = v.GetType();
				var copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
					? Activator.CreateInstance(type, true)
					: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				CopyFields(v, copy, type, map);
				return copy;
			}
			}
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj is null || obj.m_Destroyed) return;
			double due = Time.s_Time + t;
			int i = s_Destroys.FindIndex(d => ReferenceEquals(d.Key, obj));
			if (i < 0) s_Destroys.Add(new KeyValuePair<Object, double>(obj, due));
			else if (due < s_Destroys[i].Value) s_Destroys[i] = new KeyValuePair<Object, double>(obj, due);
		}

		internal static bool IsDestroying(GameObject go)
		{
			for (var t = go.transform; t is not null; t = t.m_Parent) {
				var g = t.gameObject;
				if (s_Destroys.Any(d => ReferenceEquals(d.Key, g) && d.Value <= Time.s_Time + 1e-6)) return true;
			}
			return false;
		}

		static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			if (obj is GameObject go) {
				// The whole hierarchy is switched off first, then destroyed.
				var all = new List<GameObject>();
				Collect(go, all);
				foreach (var c in all.SelectMany(g => g.m_Components).ToList()) Disable(c);
				foreach (var g in all) {
					foreach (var c in g.m_Components.ToList()) DestroyNow(c);
					g.m_Destroyed = true;
					s_Scene.RemoveRef(g);
				}
				go.transform.m_Parent?.m_Children.RemoveRef(go.transform);
			}
			else if (obj is Component c) {
				Disable(c);
				if (c is MonoBehaviour m) {
					if (m.m_Awoken) Call(m, "OnDestroy");
					StopCoroutines(m, null);
					s_Live.RemoveRef(m);
					s_PendingStart.RemoveRef(m);
				}
				c.m_Destroyed = true;
				if (!(c is Transform)) c.gameObject.m_Components.RemoveRef(c);
			}
			else {
				obj.m_Destroyed = true;
			}
		}

		static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (var child in go.transform.m_Children) Collect(child.gameObject, all);
		}

		static void Disable(Component c)
		{
			if (c is Behaviour b && b.m_EnableCalled) {
				b.m_EnableCalled = false;
				b.OnSwitch(false);
				if (b is MonoBehaviour m) Call(m, "OnDisable");
			}
		}
	}

	static class ListExt
	{
		// Destroyed objects compare equal to each other, so lists drop them by reference.
		internal static void RemoveRef<T>(this List<T> list, T item) where T : class { list.RemoveAll(x => ReferenceEquals(x, item)); }
	}

	public static class Time
	{
		internal static double s_Time, s_FixedTime;
		internal static int s_Frame;
		internal static bool s_InFixed;

		public static float fixedDeltaTime = 0.02f;
		public static float time { get { return (float)(s_InFixed ? s_FixedTime : s_Time); } }
		public static float deltaTime
		{
			// deltaTime is a fixed 1/targetFrameRate, or 1/60 when none is set, not the measured
			// frame time Unity gives; at 60 a frame adds about 0.0167 s, so the 0.02 s fixed step
			// runs on five frames out of six.
			get { return s_InFixed ? fixedDeltaTime : 1.0f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60); }
		}
		public static int frameCount { get { return s_Frame; } }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		/// <summary>Ends the host's loop; PlayerPrefs are written on quitting, as Unity does.</summary>
		public static void Quit()
		{
			Engine.IsQuit = true;
			PlayerPrefs.Save();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message)
		{
			Engine.Errors.Add(message.ToString());
			Console.Error.WriteLine("Error: " + message);
		}
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
		public static void LogException(Exception exception) { LogError(exception.ToString()); }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
	}
}
