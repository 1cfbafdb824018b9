// Stand-in for Unity's player loop (not a Unity API): loads a scene built in code, sends Awake,
// OnEnable, Start, Update, LateUpdate, OnDisable and OnDestroy as Unity does, runs coroutines and Invoke, ticks
// the built-in components, detects trigger overlaps and destroys objects at the end of a frame.
// The host and the tests drive it with BeginScene/EndScene/RunFrames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal struct PendingInvoke
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
		}

		public const float FrameTime = 1f / 60f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Component> tickers = new List<Component>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static bool loading;

		/// <summary>What the game asked of the platform: URLs opened, levels loaded, quit.</summary>
		public static readonly List<string> OpenedUrls = new List<string>();
		public static readonly List<string> LoadedLevels = new List<string>();
		public static bool QuitRequested;

		/// <summary>Destroys everything and starts again from frame 0 (a fresh process, as far as the game can tell).</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			foreach (MonoBehaviour b in behaviours) b.destroyed = true;
			foreach (Component c in tickers) c.destroyed = true;
			foreach (Collider c in colliders) c.destroyed = true;
			objects.Clear();
			behaviours.Clear();
			tickers.Clear();
			colliders.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			Physics.Reset();
			OpenedUrls.Clear();
			LoadedLevels.Clear();
			QuitRequested = false;
			loading = false;
			Time.Reset();
			Input.Reset();
			Random.seed = 0;
			PlayerPrefs.Forget();
		}

		/// <summary>Objects made from here to EndScene are the scene's: they wake together at EndScene.</summary>
		public static void BeginScene() { loading = true; }

		public static void EndScene()
		{
			loading = false;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.destroyed) ActivationChanged(go);
		}

		/// <summary>Marks an object tree as a prefab: a template that only Instantiate copies, never live itself.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.prefabRoot = true;
			return go;
		}

		public static IEnumerable<GameObject> Roots()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.prefabRoot) yield return go;
		}

		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.isPrefab) yield return go;
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		/// <summary>The handlers of a plug-in's static event, but those of scripts destroyed by an earlier Reset
		/// (a new launch of the game has none of them).</summary>
		internal static IEnumerable<T> LiveHandlers<T>(T handlers) where T : Delegate
		{
			if (handlers == null) yield break;
			foreach (Delegate handler in handlers.GetInvocationList())
			{
				Object owner = handler.Target as Object;
				if (ReferenceEquals(owner, null) || owner) yield return (T)handler;
			}
		}

		internal static void Track(Component c)
		{
			if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			if (c.Ticks) tickers.Add(c);
			if (c is Collider) colliders.Add((Collider)c);
		}

		static bool Live(Component c) { return !c.destroyed && !loading && !c.owner.isPrefab; }

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || !Live(b) || !b.gameObject.activeInHierarchy) return;
			b.awakened = true;
			Messages.Call(b, "Awake");
			Refresh(b);
		}

		/// <summary>After a change of activation under go: Awake what wakes for the first time, OnEnable/OnDisable what changed.</summary>
		internal static void ActivationChanged(GameObject go)
		{
			if (loading || go.isPrefab) return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				if (active && !b.awakened && go.activeInHierarchy)
				{
					b.awakened = true;
					Messages.Call(b, "Awake");
				}
				Refresh(b);
			}
			if (!active)
				foreach (Coroutine co in coroutines)
					if (co.owner.owner == go) co.done = true;
			foreach (Transform child in go.transform.children.ToArray())
				ActivationChanged(child.owner);
		}

		internal static void Refresh(Behaviour behaviour)
		{
			MonoBehaviour b = behaviour as MonoBehaviour;
			if (b == null) return;
			bool wanted = Live(b) && b.awakened && b.enabled && b.gameObject.activeInHierarchy;
			if (wanted == b.enabledState) return;
			b.enabledState = wanted;
			Messages.Call(b, wanted ? "OnEnable" : "OnDisable");
		}

		internal static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !obj.destroyed && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.owner);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
				return;
			}
			Component component = (Component)obj;
			if (component is Transform) return;
			MonoBehaviour b = component as MonoBehaviour;
			if (b != null && b.enabledState)
			{
				b.enabledState = false;
				Messages.Call(b, "OnDisable");
			}
			if (b != null && b.awakened) Messages.Call(b, "OnDestroy");
			component.destroyed = true;
			component.owner.components.Remove(component);
		}

		/// <summary>Sends OnApplicationPause(paused) to every live script, as the platform does when the app goes to the background.</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (Live(b) && b.awakened) Messages.Call(b, "OnApplicationPause", paused);
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++) Frame();
		}

		public static void RunSeconds(float seconds)
		{
			RunFrames((int)Math.Round(seconds / FrameTime));
		}

		public static void Frame()
		{
			Time.Advance();
			behaviours.RemoveAll(b => b.destroyed);
			MonoBehaviour[] current = behaviours.ToArray();

			foreach (MonoBehaviour b in current)
			{
				if (!b.enabledState || b.started || b.destroyed) continue;
				b.started = true;
				object result = Messages.Call(b, "Start");
				if (result is System.Collections.IEnumerator) b.StartCoroutine((System.Collections.IEnumerator)result);
			}

			Physics.Step();

			foreach (MonoBehaviour b in current)
				if (b.enabledState && b.started && !b.destroyed) Messages.Call(b, "Update");

			RunInvokes();
			RunCoroutines();

			tickers.RemoveAll(c => c.destroyed);
			foreach (Component c in tickers.ToArray())
				if (Live(c) && c.gameObject.activeInHierarchy) c.Tick(Time.deltaTime);

			foreach (MonoBehaviour b in current)
				if (b.enabledState && b.started && !b.destroyed) Messages.Call(b, "LateUpdate");

			foreach (Object obj in destroyQueue.ToArray()) DestroyNow(obj);
			destroyQueue.Clear();
			Input.EndFrame();
		}

		static void RunInvokes()
		{
			PendingInvoke[] due = invokes.FindAll(i => i.at <= Time.time).ToArray();
			invokes.RemoveAll(i => i.at <= Time.time);
			foreach (PendingInvoke i in due)
				if (i.owner) Messages.Call(i.owner, i.method);
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed) { c.done = true; continue; }
				if (c.Ready) c.Step();
			}
			coroutines.RemoveAll(c => c.done);
		}
	}

	/// <summary>Unity's messages by name: the most derived method of that name, public or not.</summary>
	internal static class Messages
	{
		static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int argCount)
		{
			string key = type.FullName + ":" + name + ":" + argCount;
			MethodInfo found;
			if (cache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				MethodInfo fallback = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int count = m.GetParameters().Length;
					if (count == argCount) { found = m; break; }
					if (count == 0 && fallback == null) fallback = m;
				}
				if (found == null) found = fallback;
			}
			cache[key] = found;
			return found;
		}

		internal static object Call(MonoBehaviour target, string name) { return Invoke(target, name, null, false); }

		internal static object Call(MonoBehaviour target, string name, object value) { return Invoke(target, name, value, true); }

		static object Invoke(Component target, string name, object value, bool hasValue)
		{
			MethodInfo method = Find(target.GetType(), name, hasValue ? 1 : 0);
			if (method == null) return null;
			object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Invoke(c, name, value, hasValue);
		}
	}
}
