// Stand-in for the Unity engine: PlayerPrefs (a file in persistentDataPath), Resources (blank
// placeholders for the missing art), WWW/WWWForm (real HTTP through HttpClient) and the Android
// device (AndroidJavaClass/AndroidJavaObject: each call goes to the log).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	// Kept in persistentDataPath/PlayerPrefs.json, read on first use (again when the folder
	// changes), written on every change.
	public static class PlayerPrefs
	{
		// key -> [type ("int", "float", "string"), value]
		static Dictionary<string, string[]> prefs;
		static string prefsFile;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		static Dictionary<string, string[]> Prefs
		{
			get
			{
				if (prefs == null || prefsFile != FilePath)
				{
					prefsFile = FilePath;
					prefs = File.Exists(prefsFile)
						? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(prefsFile))
						: new Dictionary<string, string[]>();
				}
				return prefs;
			}
		}

		internal static void Forget()
		{
			prefs = null;
			prefsFile = null;
		}

		static string Get(string key, string type)
		{
			string[] entry;
			return Prefs.TryGetValue(key, out entry) && entry[0] == type ? entry[1] : null;
		}

		static void Set(string key, string type, string value)
		{
			Prefs[key] = new[] { type, value };
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value = Get(key, "int");
			return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static void SetInt(string key, int value)
		{
			Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			string value = Get(key, "float");
			return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Get(key, "string") ?? defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Set(key, "string", value);
		}

		public static bool HasKey(string key)
		{
			return Prefs.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (Prefs.Remove(key))
				Save();
		}

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		public static void Save()
		{
			string text = JsonSerializer.Serialize(Prefs);
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(prefsFile, text);
		}
	}

	// The game's art is not here: a path whose folder ends in "Textures" gives a blank 2x2
	// Texture2D, any other path a blank prefab (a GameObject with one child that has a Renderer
	// with its own material). Paths compare without case; each path gives the same object.
	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static void Forget()
		{
			loaded.Clear();
		}

		public static Object Load(string path)
		{
			string key = path.ToLowerInvariant();
			Object found;
			if (loaded.TryGetValue(key, out found))
				return found;
			int slash = path.LastIndexOf('/');
			string folder = slash < 0 ? "" : path.Substring(0, slash);
			string name = path.Substring(slash + 1);
			if (folder.EndsWith("Textures", StringComparison.OrdinalIgnoreCase))
			{
				found = new Texture2D(2, 2) { name = name };
			}
			else
			{
				Engine.makingAssets = true;
				try
				{
					GameObject prefab = new GameObject(name);
					GameObject model = new GameObject("Model");
					model.transform.parent = prefab.transform;
					model.AddComponent<Renderer>().sharedMaterial = new Material { name = name };
					found = prefab;
				}
				finally
				{
					Engine.makingAssets = false;
				}
			}
			loaded[key] = found;
			return found;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
		}
	}

	// A GET (or a POST of the form's fields) sent at once in the background. The game sees the
	// answer the first time it looks (isDone, text, a yield on it...): the frame waits for it, so
	// a run gives the same result however fast the host's frames go.
	public class WWW : IDisposable
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		Task request;
		byte[] m_Bytes = new byte[0];
		string m_Error;

		public string url { get; private set; }

		public WWW(string url) : this(url, (WWWForm)null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			request = Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage response = form == null
						? await client.GetAsync(url)
						: await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
					m_Bytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode)
						m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e)
				{
					m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
				}
			});
		}

		public bool isDone
		{
			get
			{
				request.Wait();
				return true;
			}
		}

		public float progress
		{
			get { return isDone ? 1f : 0f; }
		}

		// null when the answer came with a success status.
		public string error
		{
			get
			{
				request.Wait();
				return m_Error;
			}
		}

		public byte[] bytes
		{
			get
			{
				request.Wait();
				return m_Bytes;
			}
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}

		// A new texture of the downloaded PNG's size.
		public Texture2D texture
		{
			get
			{
				Texture2D tex = new Texture2D(2, 2);
				tex.LoadImage(bytes);
				return tex;
			}
		}

		public void Dispose()
		{
		}
	}

	// The Android device stand-in. Every call is written to the log ("Android: ..."); a call asked
	// for an AndroidJavaObject gives a new stand-in named after the call, any other gives the
	// type's default (so isRooted is false, GetStatic<string> null). The date picker
	// (showDatePicker(object, method, start y/m/d, end y/m/d)) answers at the next frame the way
	// native code does, by SendMessage to the named object: the date it opens on, today kept
	// within the allowed range, as "year/month/day".
	public class AndroidJavaObject : IDisposable
	{
		internal string className;

		internal AndroidJavaObject(string className, bool quiet)
		{
			this.className = className;
		}

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Engine.Write("Android: new " + className + "(" + Arguments(args) + ")");
		}

		public void Call(string methodName, params object[] args)
		{
			Called(methodName, args);
			if (methodName == "showDatePicker" && args.Length == 8)
				AnswerDatePicker(args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return Result<T>(Called(methodName, args));
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Called(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Result<T>(Called(methodName, args));
		}

		public T GetStatic<T>(string fieldName)
		{
			string call = className + "." + fieldName;
			Engine.Write("Android: " + call);
			return Result<T>(call);
		}

		public void Dispose()
		{
		}

		string Called(string methodName, object[] args)
		{
			string call = className + "." + methodName + "(" + Arguments(args) + ")";
			Engine.Write("Android: " + call);
			return className + "." + methodName + "()";
		}

		static T Result<T>(string call)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(call, true);
			return default(T);
		}

		static string Arguments(object[] args)
		{
			List<string> parts = new List<string>();
			foreach (object arg in args)
			{
				if (arg == null)
					parts.Add("null");
				else if (arg is string)
					parts.Add("\"" + arg + "\"");
				else if (arg is AndroidJavaObject)
					parts.Add(((AndroidJavaObject)arg).className);
				else
					parts.Add(Convert.ToString(arg, CultureInfo.InvariantCulture));
			}
			return string.Join(", ", parts);
		}

		static void AnswerDatePicker(object[] args)
		{
			string objectName = (string)args[0], methodName = (string)args[1];
			DateTime start = new DateTime(Convert.ToInt32(args[2]), Convert.ToInt32(args[3]), Convert.ToInt32(args[4]));
			DateTime end = new DateTime(Convert.ToInt32(args[5]), Convert.ToInt32(args[6]), Convert.ToInt32(args[7]));
			DateTime date = DateTime.Today;
			if (date > end)
				date = end;
			if (date < start)
				date = start;
			Engine.nextFrame.Add(() =>
			{
				GameObject receiver = GameObject.Find(objectName);
				if (receiver != null)
					receiver.SendMessage(methodName, date.Year + "/" + date.Month + "/" + date.Day);
			});
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true)
		{
		}
	}
}
