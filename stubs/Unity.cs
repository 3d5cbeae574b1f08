// Stand-in for the Unity engine: only the members that the game's scripts call, plus Engine, the host's
// part (frames, input, reachability, scene unload), for example/ and the tests. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("tests")]

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public class HideInInspector : Attribute {}

	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// The host's part: advances frames as Unity's player loop does and sets what the device would.
	/// </summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static int frameCount;

		public static void Frame(float deltaTime)
		{
			frameCount++;
			Time.deltaTime	=	deltaTime;
			Time.time		+=	deltaTime;
			foreach(MonoBehaviour b in Behaviours())
			{
				if(!b.started && b.Running)
				{
					b.started	=	true;
					b.Call("Start");
				}
			}
			Send("Update");
			foreach(MonoBehaviour b in Behaviours())
			{
				b.StepCoroutines();
			}
			Send("LateUpdate");
			foreach(string message in new[] { "OnPreCull", "OnPreRender", "OnPostRender" })
			{
				foreach(MonoBehaviour b in Behaviours().Where(b => b.GetComponent<Camera>() != null))
				{
					if(b.Running)	b.Call(message);
				}
			}
		}

		static void Send(string message)
		{
			foreach(MonoBehaviour b in Behaviours())
			{
				if(b.started && b.Running)	b.Call(message);
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		public static void SetAxis(string axisName, float value)
		{
			axes[axisName]	=	value;
		}

		public static void SetReachability(NetworkReachability reachability)
		{
			Application.internetReachability	=	reachability;
		}

		/// <summary>
		/// Destroys every object that was not marked with DontDestroyOnLoad.
		/// </summary>
		public static void UnloadScene()
		{
			foreach(GameObject g in objects.Where(g => !g.persistent).ToList())
			{
				Object.Destroy(g);
			}
		}

		public static void Clear()
		{
			foreach(GameObject g in objects.ToList())
			{
				Object.Destroy(g);
			}
			frameCount	=	0;
			Time.time	=	0;
			axes.Clear();
			PlayerPrefs.DeleteAll();
			Application.internetReachability	=	NetworkReachability.ReachableViaLocalAreaNetwork;
			GL.invertCulling	=	false;
			Social.Active	=	null;
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		internal virtual bool Alive { get { return !destroyed; } }

		/// <summary>
		/// A destroyed object equals null, as in Unity.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull	=	(object)a == null || !a.Alive;
			bool bNull	=	(object)b == null || !b.Alive;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return this == other as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Destroying takes effect at once here: the object is flagged and dropped from the
		/// engine's list, so it gets no further messages even in the current frame. Unity defers
		/// destruction until after the current update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed	=	true;
			Engine.objects.Remove(obj as GameObject);
		}

		/// <summary>
		/// This stub casts to GameObject, so passing a component throws here. Unity accepts a
		/// component and keeps its whole GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).persistent	=	true;
		}

		/// <summary>
		/// Copies a GameObject with its components; the copy wakes if the original is active.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source	=	(GameObject)original;
			GameObject copy		=	new GameObject(source.name + "(Clone)");
			copy.tag	=	source.tag;
			copy.SetActive(false);
			copy.transform.position	=	source.transform.position;
			foreach(Component c in source.components.Skip(1))
			{
				copy.components.Add(c.CopyTo(copy));
			}
			copy.SetActive(source.activeSelf);
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag	=	"Untagged";
		internal bool persistent;
		internal List<Component> components	=	new List<Component>();
		bool active	=	true;

		public GameObject(string name = "GameObject")
		{
			this.name	=	name;
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }

		/// <summary>
		/// Activating wakes components that have not woken yet and enables them; deactivating stops
		/// their coroutines.
		/// </summary>
		public void SetActive(bool value)
		{
			// Deactivating here only stops coroutines and calls no OnDisable, unlike Unity, which
			// sends OnDisable to each enabled behaviour.
			if(active == value)	return;
			active	=	value;
			foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
			{
				if(value)	b.Enable();
				else		b.routines.Clear();
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach(RequireComponent r in type.GetCustomAttributes<RequireComponent>())
			{
				if(GetComponent(r.type) == null)	AddComponent(r.type);
			}
			Component c	=	(Component)Activator.CreateInstance(type);
			c.gameObject	=	this;
			components.Add(c);
			if(active && c is MonoBehaviour)	((MonoBehaviour)c).Enable();
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(g => g.active && g.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		internal override bool Alive { get { return !destroyed && gameObject.Alive; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component CopyTo(GameObject owner)
		{
			Component copy	=	(Component)MemberwiseClone();
			copy.gameObject	=	owner;
			return copy;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class MonoBehaviour : Component
	{
		internal class Routine
		{
			public IEnumerator body;
			public int frame;
			public float until;
		}

		internal bool awoken, started;
		internal List<Routine> routines	=	new List<Routine>();

		internal bool Running { get { return Alive && gameObject.activeSelf; } }

		internal override Component CopyTo(GameObject owner)
		{
			MonoBehaviour copy	=	(MonoBehaviour)base.CopyTo(owner);
			copy.awoken		=	copy.started	=	false;
			copy.routines	=	new List<Routine>();
			return copy;
		}

		internal void Call(string message)
		{
			MethodInfo method	=	GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null)	method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal void Enable()
		{
			if(!awoken)
			{
				awoken	=	true;
				Call("Awake");
			}
			if(Running)	Call("OnEnable");
		}

		/// <summary>
		/// Runs the routine up to its first yield at once, as Unity does.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Routine r	=	new Routine { body = routine };
			routines.Add(r);
			Step(r);
		}

		public void StartCoroutine(string methodName)
		{
			MethodInfo method	=	GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			StartCoroutine((IEnumerator)method.Invoke(this, null));
		}

		void Step(Routine r)
		{
			if(!r.body.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait	=	r.body.Current as WaitForSeconds;
			r.frame	=	Engine.frameCount;
			r.until	=	Time.time + (wait == null ? 0 : wait.seconds);
		}

		/// <summary>
		/// Resumes, once a frame, the routines whose wait is over; any yield but WaitForSeconds waits
		/// one frame.
		/// </summary>
		internal void StepCoroutines()
		{
			foreach(Routine r in routines.ToList())
			{
				if(Running && routines.Contains(r) && Engine.frameCount > r.frame && Time.time >= r.until)	Step(r);
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public struct Matrix4x4
	{
		float[] m;

		public Matrix4x4(params float[] rowMajor) { m = rowMajor; }

		public float this[int row, int column] { get { return m[row * 4 + column]; } }

		public static Matrix4x4 Scale(Vector3 v)
		{
			return new Matrix4x4(v.x, 0, 0, 0, 0, v.y, 0, 0, 0, 0, v.z, 0, 0, 0, 0, 1);
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			float[] product	=	new float[16];
			for(int i=0;i<16;i++)
			{
				for(int k=0;k<4;k++)	product[i] += a[i / 4, k] * b[k, i % 4];
			}
			return new Matrix4x4(product);
		}
	}

	public static class Mathf
	{
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
	}

	public static class Random
	{
		static System.Random random	=	new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Application
	{
		public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Input
	{
		public static float GetAxis(string axisName)
		{
			float value;
			Engine.axes.TryGetValue(axisName, out value);
			return value;
		}
	}

	/// <summary>
	/// Kept in memory for the process.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs	=	new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return prefs.TryGetValue(key, out value) ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public class AudioClip : Object {}

	public class AudioSource : Component
	{
		public float volume	=	1, pitch	=	1;
		public bool mute;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
		{
			Debug.Log("Audio: plays " + clip.name + " at " + position + ", volume " + volume);
		}
	}

	public class BoxCollider : Component
	{
		public Vector3 size;

		/// <summary>
		/// Empty while the object is inactive, as in Unity.
		/// </summary>
		public Bounds bounds { get { return new Bounds { size = gameObject.activeSelf ? size : new Vector3() }; } }
	}

	public class Camera : Component
	{
		// A 60 degree, 16:9 perspective from 0.3 to 1000 units.
		static readonly Matrix4x4 defaultProjection	=	new Matrix4x4(0.974f, 0, 0, 0, 0, 1.732f, 0, 0, 0, 0, -1.0006f, -0.6002f, 0, 0, -1, 0);

		public Matrix4x4 projectionMatrix	=	defaultProjection;

		public static Camera main
		{
			get
			{
				GameObject g	=	GameObject.FindGameObjectWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}

		/// <summary>
		/// Empty in this stub, whereas Unity makes the view matrix follow the camera's transform
		/// again.
		/// </summary>
		public void ResetWorldToCameraMatrix() {}
		/// <summary>
		/// This stub restores the fixed 60 degree, 16:9 matrix, while Unity recomputes the
		/// projection from the camera's own field of view and aspect.
		/// </summary>
		public void ResetProjectionMatrix() { projectionMatrix = defaultProjection; }
	}

	public static class GL
	{
		public static bool invertCulling;
	}

	public static class Social
	{
		public static ISocialPlatform Active;

		/// <summary>
		/// With no Active platform this throws a NullReferenceException, as after Engine.Clear;
		/// Unity's Social falls back to a default platform instead.
		/// </summary>
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Debug.Log("Analytics: " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
