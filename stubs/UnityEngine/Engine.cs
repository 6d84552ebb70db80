// Stand-in for the Unity player's loop and services: Time, Input, Screen, Application, scenes, PlayerPrefs, plus the small host API that runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		/// <summary>
		/// Here this only advances inside Host.Frame, by the fixed FrameTime step, unlike Unity,
		/// where it follows the real clock.
		/// </summary>
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, LeftShift, RightShift, LeftControl,
		UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0, Mouse1,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static List<Touch> touches = new List<Touch>();
		internal static bool mouseDown;

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		/// <summary>
		/// Only button 0 is ever reported pressed here, while Unity also reports the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			mouseDown = false;
			touches.RemoveAll(t => t.phase == TouchPhase.Ended);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1280 by 720 in this stub, whereas Unity reports the real
		/// window or display size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, WindowsEditor }

	public static class Application
	{
		/// <summary>
		/// Always reports LinuxPlayer here, whatever machine runs the code, unlike Unity, which
		/// reports the actual player or editor platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }
		public static string loadedLevelName { get { return SceneManager.GetActiveScene().name; } }
		public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
		/// <summary>
		/// Only writes the URL to the console, whereas Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void Quit()
		{
			foreach (GameObject go in Host.Live.Where(g => g.activeInHierarchy).ToList()) go.Message("OnApplicationQuit", null);
			PlayerPrefs.Save();
			// Unity ends the player at this point, but this stub only sets HasQuit, so later
			// Host.Frame calls return at once and Host.Run stops.
			Host.HasQuit = true;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// This flag is ignored in this stub, and the load finishes regardless. In Unity, setting
		/// it to false holds the scene back and keeps isDone false until it is set to true again.
		/// </summary>
		public bool allowSceneActivation { get; set; }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			// With no PrefsFile set, Save writes nothing and the values live only in memory. Unity
			// always persists them to its platform storage.
			if (Host.PrefsFile == null) return;
			File.WriteAllLines(Host.PrefsFile, values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		internal static void Load(string file)
		{
			values.Clear();
			if (file == null || !File.Exists(file)) return;
			foreach (string[] p in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
				values[p[1]] = p[0] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture) : p[0] == "f" ? (object)float.Parse(p[2], CultureInfo.InvariantCulture) : p[2];
		}
	}

	public static class Host
	{
		public const float FrameTime = 1f / 30f;
		internal class Invocation { public string method; public float at; public float rate; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly HashSet<string> reported = new HashSet<string>();
		static string prefsFile;
		static float fixedTime;
		internal static bool building;
		internal static int activeScene = -1, pendingScene = -1;

		public static readonly List<string> Errors = new List<string>();
		public static bool HasQuit { get; internal set; }
		public static bool SceneJustLoaded { get; private set; }
		public static string PrefsFile { get { return prefsFile; } set { prefsFile = value; PlayerPrefs.Load(value); } }
		public static IReadOnlyDictionary<string, object> Prefs { get { return PlayerPrefs.values; } }

		public static IEnumerable<GameObject> Live
		{
			get { return objects.Where(g => !g.destroyed && !g.transform.root.gameObject.prefab).ToList(); }
		}

		public static void Reset()
		{
			building = true;
			foreach (GameObject go in objects.ToList()) Erase(go);
			objects.Clear();
			building = false;
			scenes.Clear();
			doomed.Clear();
			loads.Clear();
			Errors.Clear();
			reported.Clear();
			activeScene = pendingScene = -1;
			HasQuit = false;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			Time.time = Time.unscaledTime = Time.realtimeSinceStartup = Time.deltaTime = Time.unscaledDeltaTime = fixedTime = 0f;
			Time.frameCount = 0;
			Input.held.Clear();
			Input.EndFrame();
			Input.touches.Clear();
			PrefsFile = null;
			Physics.Reset();
			MediaHost.Reset();
			SdkHost.Reset();
		}

		public static void RegisterScene(string name, Action build) { scenes.Add((name, build)); }

		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.prefab = true;
			return go;
		}

		internal static int SceneIndex(string name)
		{
			int i = scenes.FindIndex(s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase));
			if (i < 0) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			return i;
		}
		internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].name : ""; }

		static int Checked(int index)
		{
			if (index < 0 || index >= scenes.Count) throw new ArgumentException("Scene with build index " + index + " couldn't be loaded");
			return index;
		}

		internal static AsyncOperation RequestLoad(int index)
		{
			pendingScene = Checked(index);
			AsyncOperation op = new AsyncOperation();
			loads.Add(op);
			return op;
		}

		public static void LoadScene(string name) { LoadNow(SceneIndex(name)); }
		public static void LoadScene(int index) { LoadNow(Checked(index)); }

		static void LoadNow(int index)
		{
			pendingScene = -1;
			foreach (GameObject go in objects.Where(g => !g.destroyed && g.transform.parent == null && !g.keep).ToList()) DestroyNow(go);
			objects.RemoveAll(g => g.destroyed);
			Physics.Reset();
			activeScene = index;
			SceneJustLoaded = true;
			building = true;
			try { scenes[index].build(); }
			finally { building = false; }
			foreach (AsyncOperation op in loads) op.isDone = true;
			loads.Clear();
			foreach (GameObject go in Live)
				if (go.activeInHierarchy)
					foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Activate(mb);
		}

		public static void Run(float seconds)
		{
			for (int i = 0, n = Mathf.RoundToInt(seconds / FrameTime); i < n && !HasQuit; i++) Frame();
		}

		public static void Frame()
		{
			if (HasQuit) return;
			Time.unscaledDeltaTime = FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += FrameTime;
			Time.realtimeSinceStartup += FrameTime;
			Time.frameCount++;
			SceneJustLoaded = false;
			RunStarts();
			fixedTime += Time.deltaTime;
			for (int steps = 0; Time.timeScale > 0f && fixedTime >= Time.fixedDeltaTime && steps < 20; steps++)
			{
				fixedTime -= Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Broadcast("Update");
			foreach (GameObject go in Live)
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				{
					foreach (Invocation inv in mb.invokes.Where(i => Time.time >= i.at).ToList())
					{
						if (mb.destroyed) break;
						if (inv.rate > 0f) inv.at += inv.rate;
						else mb.invokes.Remove(inv);
						Call(mb, inv.method, null);
					}
					foreach (Coroutine co in mb.coroutines.ToList())
						if (!co.done && Ready(co)) Step(co);
				}
			foreach (GameObject go in Live)
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToList())
						if (!c.destroyed && (!(c is Behaviour b) || b.enabled) && !(c is MonoBehaviour)) c.EngineUpdate();
			Broadcast("LateUpdate");
			foreach (var d in doomed.Where(d => Time.time >= d.at).ToList())
			{
				doomed.Remove(d);
				DestroyNow(d.obj);
			}
			Input.EndFrame();
			if (pendingScene >= 0) LoadNow(pendingScene);
		}

		public static void KeyDown(KeyCode key) { Input.held.Add(key); Input.down.Add(key); }
		public static void KeyUp(KeyCode key) { Input.held.Remove(key); Input.up.Add(key); }
		public static void Press(KeyCode key)
		{
			KeyDown(key);
			Frame();
			KeyUp(key);
			Frame();
		}
		public static void Tap(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0f);
			Input.touches.Add(new Touch { position = new Vector2(x, y), phase = TouchPhase.Began, tapCount = 1 });
			Input.mouseDown = true;
			Frame();
			Input.touches.Clear();
			Input.touches.Add(new Touch { position = new Vector2(x, y), phase = TouchPhase.Ended, tapCount = 1 });
			Frame();
		}

		public static void RunStarts()
		{
			for (int round = 0; round < 10; round++)
			{
				List<MonoBehaviour> pending = Live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
					.Where(mb => !mb.started && mb.onEnableSent && !mb.destroyed).ToList();
				if (pending.Count == 0) return;
				foreach (MonoBehaviour mb in pending)
				{
					if (mb.started || !mb.enabled || !mb.go.activeInHierarchy) continue;
					mb.started = true;
					Call(mb, "Start", null);
				}
			}
		}

		static void Broadcast(string message)
		{
			foreach (GameObject go in Live)
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
					if (mb.started && mb.enabled && !mb.destroyed && go.activeInHierarchy) Call(mb, message, null);
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void InitSerialized(object target)
		{
			for (Type t = target.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField))) || f.GetValue(target) != null || typeof(Object).IsAssignableFrom(ft)) continue;
					if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft == typeof(string)) f.SetValue(target, "");
					else if (ft.IsClass && !typeof(Delegate).IsAssignableFrom(ft) && (ft.IsDefined(typeof(SerializableAttribute)) || typeof(Events.UnityEvent).IsAssignableFrom(ft) || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
					{
						object value = Activator.CreateInstance(ft);
						f.SetValue(target, value);
						if (ft.IsDefined(typeof(SerializableAttribute)) && ft.Namespace == null) InitSerialized(value);
					}
				}
		}

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name, args), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name).ToArray();
				found = ms.FirstOrDefault(m => m.GetParameters().Length == args) ?? ms.FirstOrDefault(m => m.GetParameters().Length == 0);
			}
			return methods[(type, name, args)] = found;
		}

		internal static bool Call(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, arg == null ? 0 : 1);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(mb, m.GetParameters().Length == 0 ? new object[0] : new[] { arg });
				if (name == "Start" && result is IEnumerator routine) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException, mb.GetType().Name + "." + name);
			}
			return true;
		}

		public static void Report(Exception e, string where)
		{
			string line = e.GetType().Name + ": " + e.Message + " (in " + where + ")";
			Errors.Add(line);
			if (reported.Add(line)) Console.WriteLine(line + Environment.NewLine + e.StackTrace);
		}

		internal static void Step(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Report(e, co.owner.GetType().Name + " coroutine");
					break;
				}
				if (!moved)
				{
					co.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator inner)
				{
					co.stack.Push(inner);
					continue;
				}
				co.waitingFor = y;
				co.until = y is WaitForSeconds w ? Time.time + w.seconds : y is WaitForSecondsRealtime r ? Time.realtimeSinceStartup + r.seconds : 0f;
				co.frame = Time.frameCount;
				return;
			}
			co.done = true;
			co.owner.coroutines.Remove(co);
		}

		static bool Ready(Coroutine co)
		{
			if (Time.frameCount <= co.frame) return false;
			switch (co.waitingFor)
			{
				case WaitForSeconds _: return Time.time >= co.until;
				case WaitForSecondsRealtime _: return Time.realtimeSinceStartup >= co.until;
				case Coroutine c: return c.done;
				case AsyncOperation op: return op.isDone;
				// WaitForEndOfFrame falls to this branch, so it resumes on the next frame's
				// coroutine pass. Unity instead resumes it at the end of the same frame in which
				// it was yielded, after rendering.
				default: return true;
			}
		}

		internal static void Activate(MonoBehaviour mb)
		{
			if (mb.destroyed) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake", null);
			}
			if (mb.enabled && !mb.onEnableSent && !mb.destroyed && mb.go.activeInHierarchy)
			{
				mb.onEnableSent = true;
				Call(mb, "OnEnable", null);
			}
		}

		internal static void Deactivate(MonoBehaviour mb, bool stopCoroutines)
		{
			if (mb.onEnableSent)
			{
				mb.onEnableSent = false;
				Call(mb, "OnDisable", null);
			}
			if (stopCoroutines) mb.StopAllCoroutines();
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToList())
				foreach (GameObject g in Tree(child.gameObject)) yield return g;
		}

		internal static void ChangeActive(GameObject go, bool nowActive)
		{
			if (building) return;
			foreach (GameObject g in Tree(go).ToList())
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (nowActive && g.activeInHierarchy) Activate(mb);
					else if (!nowActive) Deactivate(mb, true);
				}
		}

		internal static void DestroyLater(Object obj, float at) { doomed.Add((obj, at)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (GameObject g in Tree(go).Reverse().ToList())
				{
					foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) DestroyNow(mb);
					Erase(g);
				}
				go.transform.parentTransform?.children.Remove(go.transform);
			}
			else if (obj is MonoBehaviour mb)
			{
				if (!building) Deactivate(mb, true);
				mb.invokes.Clear();
				if (mb.awoken && !building) Call(mb, "OnDestroy", null);
				mb.destroyed = true;
				mb.go.components.Remove(mb);
			}
			else if (obj is Component c && !(c is Transform))
			{
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else if (!(obj is Transform)) obj.destroyed = true;
		}

		static void Erase(GameObject g)
		{
			foreach (Component c in g.components) c.destroyed = true;
			g.destroyed = true;
		}

		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				Object asset = original.ShallowCopy();
				asset.name = original.name + "(Clone)";
				return asset;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			foreach (GameObject g in Tree(src).ToList())
			{
				map[g] = g.ShallowCopy();
				foreach (Component c in g.components) map[c] = c.ShallowCopy();
			}
			foreach (Object copy in map.Values) Remap(copy, map);
			GameObject root = (GameObject)map[src];
			root.prefab = root.keep = false;
			root.name = src.name + "(Clone)";
			root.transform.parentTransform = parent;
			if (parent != null) parent.children.Add(root.transform);
			foreach (Object copy in map.Values)
			{
				if (copy is GameObject g) Register(g);
				else ((Component)copy).OnCloned();
			}
			if (position.HasValue)
			{
				root.transform.position = position.Value;
				root.transform.rotation = rotation.Value;
			}
			if (!building && root.activeInHierarchy) ChangeActive(root, true);
			return map[original];
		}

		static void Remap(Object copy, Dictionary<Object, Object> map)
		{
			copy.Renumber();
			for (Type t = copy.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(copy);
					if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(copy, mapped);
					else if (value is Array array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						Array fresh = Array.CreateInstance(f.FieldType.GetElementType(), array.Length);
						for (int i = 0; i < array.Length; i++) fresh.SetValue(MapValue(array.GetValue(i), map), i);
						f.SetValue(copy, fresh);
					}
					else if (value is IList list && f.FieldType.IsGenericType && typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]))
					{
						IList fresh = (IList)Activator.CreateInstance(f.FieldType);
						foreach (object item in list) fresh.Add(MapValue(item, map));
						f.SetValue(copy, fresh);
					}
				}
		}

		static object MapValue(object value, Dictionary<Object, Object> map)
		{
			return value is Object o && map.TryGetValue(o, out Object mapped) ? mapped : value;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal int index;
		public string name { get { return index == -2 ? "DontDestroyOnLoad" : Host.SceneName(index); } }
		public int buildIndex { get { return index; } }
		public GameObject[] GetRootGameObjects()
		{
			bool kept = index == -2;
			return Host.Live.Where(g => g.transform.parent == null && g.keep == kept).ToArray();
		}
	}


	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { index = Host.activeScene }; }
		public static Scene GetSceneByName(string name)
		{
			// Any scene registered with Host can be returned here, and an unknown name throws.
			// Unity searches only scenes that are loaded and returns an invalid Scene when none
			// matches.
			return new Scene { index = name == "DontDestroyOnLoad" ? -2 : Host.SceneIndex(name) };
		}
		public static void LoadScene(string sceneName) { Host.RequestLoad(Host.SceneIndex(sceneName)); }
		public static void LoadScene(int sceneBuildIndex) { Host.RequestLoad(sceneBuildIndex); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return Host.RequestLoad(Host.SceneIndex(sceneName)); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Host.RequestLoad(sceneBuildIndex); }
	}
}
