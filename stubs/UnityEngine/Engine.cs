// Stand-in for the Unity engine: the player loop and the host's side of it (Engine: scenes by
// name in build order, frames, the log), with Time, Application, SceneManager and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	// The host's API, not Unity's.
	public static class Engine
	{
		// Every Debug.Log/LogError line, OpenURL, Quit and Android call, in order.
		public static List<string> Log = new List<string>();

		// The live objects, inactive too.
		public static IEnumerable<GameObject> Objects
		{
			get { return objects.FindAll(go => !go.m_Destroyed); }
		}

		internal class Invocation
		{
			public MonoBehaviour target;
			public string methodName;
			public double at;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		// Run at the start of the next frame (the device's answers, a video's result); an exception in
		// one is logged.
		internal static List<Action> nextFrame = new List<Action>();
		// While a scene builds, Awake and OnEnable wait until it is complete (its fields set).
		internal static bool deferActivation;
		internal static bool makingAssets;
		static bool inEndOfFrame;

		static List<string> sceneNames = new List<string>();
		static List<Action> sceneBuilders = new List<Action>();
		static string pendingScene;
		static AsyncOperation pendingOperation;
		internal static string sceneName = "";
		internal static int sceneIndex = -1;

		// Build order = order added (index 0, 1, 2...).
		public static void AddScene(string name, Action build)
		{
			sceneNames.Add(name);
			sceneBuilders.Add(build);
		}

		// One frame of the player loop: a requested scene load, Start, Update, Invoke, coroutines,
		// end of frame, then the destroys.
		public static void Frame(float deltaTime)
		{
			Time.Advance(deltaTime);
			if (pendingScene != null)
				LoadPending();
			List<Action> actions = new List<Action>(nextFrame);
			nextFrame.Clear();
			foreach (Action action in actions)
			{
				try
				{
					action();
				}
				catch (Exception e)
				{
					LogException(e);
				}
			}

			for (int pass = 0; pass < 100; pass++)
			{
				List<MonoBehaviour> starting = Behaviours(mb => mb.awoken && !mb.started && mb.enabled);
				if (starting.Count == 0)
					break;
				foreach (MonoBehaviour mb in starting)
				{
					if (mb.m_Destroyed || mb.started || !mb.enabled || !mb.m_GameObject.live)
						continue;
					mb.started = true;
					Message(mb, "Start");
				}
			}

			foreach (MonoBehaviour mb in Behaviours(mb => mb.started && mb.enabled))
			{
				if (mb.m_Destroyed || !mb.enabled || !mb.m_GameObject.live)
					continue;
				Message(mb, "Update");
			}

			foreach (Invocation invocation in invokes.ToArray())
			{
				if (invocation.at > Time.timeD + 1e-6)
					continue;
				invokes.Remove(invocation);
				if (invocation.target.m_Destroyed)
					continue;
				MethodInfo method = FindMethod(invocation.target.GetType(), invocation.methodName, false);
				if (method != null)
					Call(invocation.target, method, null);
			}

			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && Ready(c))
					Step(c);
			}

			inEndOfFrame = true;
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && c.wait is WaitForEndOfFrame && Time.frameCount >= c.resumeFrame)
					Step(c);
			}
			inEndOfFrame = false;

			for (int pass = 0; pass < 100 && destroyQueue.Count > 0; pass++)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object obj in queue)
					DestroyNow(obj, true);
			}
		}

		// Frames of the given step until that many seconds have passed (unscaled: a paused game,
		// timeScale 0, still gets its frames).
		public static void Run(float seconds, float step = 0.05f)
		{
			int frames = (int)Math.Ceiling(seconds / step - 1e-4);
			for (int i = 0; i < frames; i++)
				Frame(step);
		}

		// Destroys every object now (no messages), forgets the scenes, coroutines, invokes, saved
		// preferences read and loaded resources; time back to 0; clears the log.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				go.m_Destroyed = true;
				foreach (Component c in go.components)
					c.m_Destroyed = true;
			}
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			nextFrame.Clear();
			sceneNames.Clear();
			sceneBuilders.Clear();
			pendingScene = null;
			pendingOperation = null;
			sceneName = "";
			sceneIndex = -1;
			deferActivation = false;
			Time.Reset();
			Log.Clear();
			PlayerPrefs.Forget();
			Resources.Forget();
		}

		internal static void Write(string line)
		{
			Log.Add(line);
			Console.WriteLine(line);
		}

		// An exception in a message or coroutine is logged and the game goes on, as in Unity.
		internal static void LogException(Exception e)
		{
			Write(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static AsyncOperation RequestLoad(string name)
		{
			AsyncOperation operation = new AsyncOperation();
			if (sceneNames.IndexOf(name) < 0)
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return operation;
			}
			pendingScene = name;
			pendingOperation = operation;
			return operation;
		}

		// Destroys what is not kept, builds the scene, wakes it, then OnLevelWasLoaded(index) to
		// every active behaviour.
		static void LoadPending()
		{
			string name = pendingScene;
			AsyncOperation operation = pendingOperation;
			pendingScene = null;
			pendingOperation = null;
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.m_Destroyed && go.transform.m_Parent == null && !go.dontDestroy)
					DestroyNow(go, true);
			}
			sceneName = name;
			sceneIndex = sceneNames.IndexOf(name);
			deferActivation = true;
			try
			{
				sceneBuilders[sceneIndex]();
			}
			finally
			{
				deferActivation = false;
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.m_Parent == null)
					Refresh(go);
			}
			operation.isDone = true;
			foreach (MonoBehaviour mb in Behaviours(mb => true))
			{
				if (mb.m_Destroyed || !mb.m_GameObject.live)
					continue;
				MethodInfo method = FindMethod(mb.GetType(), "OnLevelWasLoaded", true);
				if (method != null)
					Call(mb, method, sceneIndex);
			}
		}

		// The behaviours of the objects active in the hierarchy, now.
		static List<MonoBehaviour> Behaviours(Predicate<MonoBehaviour> match)
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.m_Destroyed || !go.live)
					continue;
				foreach (Component c in go.components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && match(mb))
						found.Add(mb);
				}
			}
			return found;
		}

		// Sends Awake/OnEnable or OnDisable to the behaviours of go and below whose activity in the
		// hierarchy changed.
		internal static void Refresh(GameObject go)
		{
			if (deferActivation || go.asset || go.m_Destroyed)
				return;
			bool now = go.activeInHierarchy;
			if (now != go.live)
			{
				go.live = now;
				foreach (Component c in go.components.ToArray())
				{
					if (go.m_Destroyed || go.live != now)
						break;
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_Destroyed)
						continue;
					if (now)
						mb.Activate();
					else
						mb.Deactivate();
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				Refresh(child.gameObject);
		}

		// OnDisable and OnDestroy (with messages), the object's coroutines stopped, then gone.
		internal static void DestroyNow(Object obj, bool messages)
		{
			if (Object.IsNull(obj))
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.dying)
					return;
				DestroyTree(go, messages);
				go.transform.SetParentQuiet(null);
				objects.RemoveAll(g => g.m_Destroyed);
				return;
			}
			Component component = obj as Component;
			if (component is Transform)
				return;
			if (component != null)
			{
				if (component is MonoBehaviour)
					Farewell((MonoBehaviour)component, messages);
				component.m_GameObject.components.Remove(component);
			}
			obj.m_Destroyed = true;
		}

		static void DestroyTree(GameObject go, bool messages)
		{
			go.dying = true;
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour)
					Farewell((MonoBehaviour)c, messages);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (!child.m_GameObject.dying)
					DestroyTree(child.m_GameObject, messages);
			}
			go.live = false;
			go.m_Destroyed = true;
			foreach (Component c in go.components)
				c.m_Destroyed = true;
		}

		static void Farewell(MonoBehaviour mb, bool messages)
		{
			if (messages && mb.enableSent)
			{
				mb.enableSent = false;
				Message(mb, "OnDisable");
			}
			StopCoroutines(mb, c => true);
			if (messages && mb.awoken)
				Message(mb, "OnDestroy");
		}

		static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		// The method of that name on the class or its bases, whatever its access, taking no
		// argument or one; with withValue the one taking an argument first.
		internal static MethodInfo FindMethod(Type type, string name, bool withValue)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name, withValue), out found))
				return found;
			MethodInfo fallback = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name != name || method.IsGenericMethodDefinition)
						continue;
					int count = method.GetParameters().Length;
					if (count == (withValue ? 1 : 0))
					{
						found = method;
						break;
					}
					if (count <= 1 && fallback == null)
						fallback = method;
				}
			}
			found = found ?? fallback;
			methods[(type, name, withValue)] = found;
			return found;
		}

		// Calls a message if the behaviour has it.
		internal static void Message(MonoBehaviour mb, string name)
		{
			MethodInfo method = FindMethod(mb.GetType(), name, false);
			if (method != null)
				Call(mb, method, null);
		}

		// A method returning an IEnumerator (Start, say) runs as a coroutine.
		internal static void Call(MonoBehaviour mb, MethodInfo method, object value)
		{
			try
			{
				object[] args = method.GetParameters().Length == 1 ? new object[] { value } : null;
				object result = method.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
				if (result is IEnumerator)
					mb.StartCoroutine((IEnumerator)result);
			}
			catch (Exception e)
			{
				LogException(e);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (Object.IsNull(owner) || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.owner == (object)owner && match(c))
					Finish(c, false);
			}
		}

		// Runs the coroutine to its next yield and notes what it waits for. An IEnumerator yielded
		// runs as a nested coroutine; a finished one it waits for lets it go on at once.
		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				bool moved;
				try
				{
					moved = c.routine.MoveNext();
				}
				catch (Exception e)
				{
					Finish(c, false);
					LogException(e);
					return;
				}
				if (c.done)
					return;
				if (!moved)
				{
					Finish(c, true);
					return;
				}
				object current = c.routine.Current;
				if (current is IEnumerator)
					current = StartCoroutine(c.owner, (IEnumerator)current, null);
				Coroutine child = current as Coroutine;
				if (child != null)
				{
					if (child.done)
						continue;
					child.waiters.Add(c);
				}
				c.wait = current;
				c.resumeFrame = Time.frameCount + (current is WaitForEndOfFrame && !inEndOfFrame ? 0 : 1);
				if (current is WaitForSeconds)
					c.resumeAt = Time.timeD + ((WaitForSeconds)current).seconds;
				else if (current is WaitForSecondsRealtime)
					c.resumeAt = Time.realtimeD + ((WaitForSecondsRealtime)current).waitTime;
				return;
			}
		}

		static void Finish(Coroutine c, bool ended)
		{
			c.done = true;
			coroutines.Remove(c);
			if (!ended)
				return;
			foreach (Coroutine waiter in c.waiters)
			{
				if (!waiter.done && waiter.wait == c)
					Step(waiter);
			}
		}

		// A request is waited for here: the frame lasts until its answer is in, so a run gives the
		// same result however fast the frames go.
		static bool Ready(Coroutine c)
		{
			object wait = c.wait;
			if (wait is Coroutine || wait is WaitForEndOfFrame)
				return false;
			if (wait is WaitForSeconds)
				return Time.timeD + 1e-6 >= c.resumeAt;
			if (wait is WaitForSecondsRealtime)
				return Time.realtimeD + 1e-6 >= c.resumeAt;
			if (wait is WWW)
				return ((WWW)wait).isDone;
			if (wait is AsyncOperation)
				return ((AsyncOperation)wait).isDone;
			return Time.frameCount >= c.resumeFrame;
		}
	}

	public static class Time
	{
		internal static double timeD, realtimeD;

		public static float time
		{
			get { return (float)timeD; }
		}

		// The frame's game time: the host's step times timeScale.
		public static float deltaTime { get; private set; }

		public static float unscaledDeltaTime { get; private set; }

		public static float realtimeSinceStartup
		{
			get { return (float)realtimeD; }
		}

		public static float timeScale { get; set; } = 1f;

		public static int frameCount { get; private set; }

		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			deltaTime = step * timeScale;
			timeD += deltaTime;
			realtimeD += step;
		}

		internal static void Reset()
		{
			timeD = 0;
			realtimeD = 0;
			deltaTime = 0f;
			unscaledDeltaTime = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }

		public float progress
		{
			get { return isDone ? 1f : 0f; }
		}
	}

	public static class Application
	{
		// The host sets the data folder.
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "GameData");

		public static string loadedLevelName
		{
			get { return Engine.sceneName; }
		}

		public static int loadedLevel
		{
			get { return Engine.sceneIndex; }
		}

		// Loads at the start of the next frame.
		public static AsyncOperation LoadLevelAsync(string name)
		{
			return Engine.RequestLoad(name);
		}

		// No browser here: the address goes to the log.
		public static void OpenURL(string url)
		{
			Engine.Write("OpenURL: " + url);
		}

		public static void Quit()
		{
			Engine.Write("Quit");
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Write(message == null ? "Null" : message.ToString());
		}

		public static void LogWarning(object message)
		{
			Log(message);
		}

		public static void LogError(object message)
		{
			Log(message);
		}

		public static void LogException(Exception exception)
		{
			Engine.LogException(exception);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }

		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			return new Scene { name = Engine.sceneName, buildIndex = Engine.sceneIndex };
		}

		// Loads at the start of the next frame.
		public static void LoadScene(string sceneName)
		{
			Engine.RequestLoad(sceneName);
		}
	}
}
