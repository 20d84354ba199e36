// Stand-in for the Unity engine (namespaces UnityEngine and UnityEngine.SceneManagement), the host
// program that loads the game's scripts. It is not Unity: there is no renderer, no audio and no
// collision, and positions have no rotation or scale. It runs the scripts the way shared/DESIGN.md
// lists, and its class Host lets a console program register scenes, press keys and step frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using StbImageSharp;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine: scenes in build order, the frame loop and the keys pressed
	/// for the next frame.
	/// </summary>
	public static class Host
	{
		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)> ();
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Object> doomed = new List<Object> ();
		internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static readonly HashSet<string> pressed = new HashSet<string> ();
		internal static int activeScene = -1, sceneToLoad = -1;

		public static void RegisterScene (string name, Action build) => scenes.Add ((name, build));

		/// <summary>The key reads as released ("space") or pressed ("mouse 0") during the next frame.</summary>
		public static void Press (string key) => pressed.Add (key);

		/// <summary>Takes an object built by a scene builder out of the scene, as a prefab asset.</summary>
		public static GameObject Prefab (GameObject prefab)
		{
			foreach (GameObject o in Tree (prefab))
				objects.Remove (o);
			return prefab;
		}

		/// <summary>Forgets the PlayerPrefs in memory, so the next read loads them from their file.</summary>
		public static void ReloadPlayerPrefs () => PlayerPrefs.values = null;

		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Wake ();
			foreach (MonoBehaviour b in Behaviours ().Where (b => !b.started)) {
				b.started = true;
				b.Call ("Start");
			}
			foreach (MonoBehaviour b in Behaviours ())
				b.Call ("Update");
			foreach (var due in invokes.Where (i => i.at <= Time.time).ToList ()) {
				invokes.Remove (due);
				if (!due.owner.destroyed)
					due.owner.Call (due.method);
			}
			// Coroutines of deactivated objects keep stepping here until their owner is destroyed;
			// Unity stops an object's coroutines when the object is deactivated.
			foreach (Coroutine c in coroutines.ToList ())
				if (!c.owner.destroyed)
					c.Step ();
			coroutines.RemoveAll (c => c.done || c.owner.destroyed);
			foreach (MonoBehaviour b in Behaviours ())
				b.Call ("LateUpdate");
			// Bodies move once per frame, after LateUpdate and with no collision, whereas Unity
			// steps physics in fixed steps before Update and its colliders send hit events.
			foreach (Rigidbody body in objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Rigidbody> ()).Where (r => r is not null && !r.isKinematic).ToList ()) {
				body.transform.position += body.velocity * Time.deltaTime;
				body.velocity.y += -9.81f * Time.deltaTime;
			}
			doomed.ForEach (Kill);
			doomed.Clear ();
			pressed.Clear ();
			if (sceneToLoad >= 0)
				Load ();
		}

		static void Load ()
		{
			objects.ToList ().ForEach (Kill);
			invokes.Clear ();
			coroutines.Clear ();
			activeScene = sceneToLoad;
			sceneToLoad = -1;
			scenes [activeScene].build ();
			Wake ();
		}

		/// <summary>Awake and OnEnable, once, for each script of an active object in the scene.</summary>
		internal static void Wake ()
		{
			foreach (MonoBehaviour b in Behaviours ().Where (b => !b.awake)) {
				b.awake = true;
				b.Call ("Awake");
				b.Call ("OnEnable");
			}
		}

		static List<MonoBehaviour> Behaviours () =>
			objects.Where (o => o.activeInHierarchy && !o.destroyed).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();

		static IEnumerable<GameObject> Tree (GameObject root) =>
			new [] { root }.Concat (Enumerable.Range (0, root.transform.childCount).SelectMany (i => Tree (root.transform.GetChild (i).gameObject)));

		/// <summary>
		/// Kill calls neither OnDisable nor OnDestroy on the scripts it removes, unlike Unity,
		/// which calls both when an object is destroyed or its scene unloads.
		/// </summary>
		static void Kill (Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject gameObject) {
				gameObject.transform.parent = null;
				foreach (GameObject o in Tree (gameObject).ToList ()) {
					o.destroyed = true;
					o.components.ForEach (c => c.destroyed = true);
					objects.Remove (o);
				}
			}
		}
	}

	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>
		/// The rotation argument is ignored, and only a GameObject can be cloned, because of the
		/// cast below; Unity's Instantiate also copies components and other Object types.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = ((GameObject)original).Clone ();
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			Host.Wake ();
			return clone;
		}

		/// <summary>The object goes at the end of the frame.</summary>
		public static void Destroy (Object obj) => Host.doomed.Add (obj);

		/// <summary>As in Unity, a destroyed object equals null.</summary>
		public static bool operator == (Object a, Object b)
		{
			bool aIsNull = a is null || a.destroyed, bIsNull = b is null || b.destroyed;
			return aIsNull || bIsNull ? aIsNull && bIsNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object other) => ReferenceEquals (this, other);
		public override int GetHashCode () => base.GetHashCode ();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();

		/// <summary>A new object belongs to the active scene.</summary>
		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Host.objects.Add (this);
		}

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Changing activeSelf calls no OnEnable or OnDisable, and Wake sends OnEnable only once
		/// per script; Unity calls OnEnable each time an object becomes active and OnDisable each
		/// time it stops.
		/// </summary>
		public void SetActive (bool value) => activeSelf = value;
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		/// <summary>An active object of the scene by name.</summary>
		public static GameObject Find (string name) => Host.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);

		internal GameObject Clone ()
		{
			var copy = new GameObject (name) { activeSelf = activeSelf };
			copy.transform.localPosition = transform.localPosition;
			foreach (Component c in components.Where (c => c is not Transform))
				copy.components.Add (c.CopyTo (copy));
			for (int i = 0; i < transform.childCount; i++)
				transform.GetChild (i).gameObject.Clone ().transform.parent = copy.transform;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		internal virtual Component CopyTo (GameObject owner)
		{
			var copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			return copy;
		}
	}

	/// <summary>World position = parent's position + localPosition; a new parent keeps localPosition.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition;

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Vector3 position {
			get => parent is null ? localPosition : parent.position + localPosition;
			set => localPosition = parent is null ? value : value - parent.position;
		}

		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];
		public Transform FindChild (string name) => children.FirstOrDefault (c => c.name == name);
	}

	public class MonoBehaviour : Component
	{
		internal bool awake, started;

		public static void print (object message) => Debug.Log (message);

		/// <summary>Calls the method by name after the given seconds of scaled time.</summary>
		public void Invoke (string methodName, float time) => Host.invokes.Add ((this, methodName, Time.time + time));

		/// <summary>Runs the routine to its first yield at once, then once a frame.</summary>
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = this, routine = routine };
			coroutine.Step ();
			// A routine started during Start or Update is stepped again by the coroutine loop in
			// the same frame, since a null yield sets no wait; Unity resumes it only on the next
			// frame.
			Host.coroutines.Add (coroutine);
			return coroutine;
		}

		/// <summary>A lifecycle or invoked method by name, private ones too. Like Unity, an exception is logged.</summary>
		internal void Call (string method)
		{
			try {
				GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke (this, null);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
		}

		internal override Component CopyTo (GameObject owner)
		{
			var copy = (MonoBehaviour)base.CopyTo (owner);
			copy.awake = copy.started = false;
			return copy;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	/// <summary>Resumes after a frame (null), after scaled seconds, or when a nested coroutine ends.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		object waitingFor;
		float until;

		internal void Step ()
		{
			if (done || Time.time < until || (waitingFor is Coroutine nested && !nested.done))
				return;
			try {
				done = !routine.MoveNext ();
			} catch (Exception e) {
				done = true;
				Debug.LogError (e);
				return;
			}
			waitingFor = done ? null : routine.Current;
			if (waitingFor is WaitForSeconds wait)
				until = Time.time + wait.seconds;
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion ();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) => random.Next (min, max);
		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
	}

	public static class Mathf
	{
		public static float Lerp (float a, float b, float t) => a + (b - a) * Math.Clamp (t, 0f, 1f);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Input
	{
		public static bool GetKeyUp (string name) => Host.pressed.Contains (name);
		public static bool GetMouseButtonDown (int button) => Host.pressed.Contains ("mouse " + button);
	}

	/// <summary>Kept in memory; Save writes them to PlayerPrefs.json in persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> values;

		static string FilePath => Path.Combine (Application.persistentDataPath, "PlayerPrefs.json");
		static Dictionary<string, string> Values => values ??= File.Exists (FilePath)
			? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (FilePath))
			: new Dictionary<string, string> ();

		public static int GetInt (string key) => int.TryParse (GetString (key), out int value) ? value : 0;
		public static void SetInt (string key, int value) => SetString (key, value.ToString ());
		public static string GetString (string key) => Values.GetValueOrDefault (key, string.Empty);
		public static void SetString (string key, string value) => Values [key] = value;
		public static void Save () => File.WriteAllText (FilePath, JsonSerializer.Serialize (Values));

		public static void DeleteAll ()
		{
			Values.Clear ();
			Save ();
		}
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; }

		/// <summary>The stand-in runs as a desktop player, never as iOS.</summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

		/// <summary>A folder under the user's local application data.</summary>
		public static string persistentDataPath => Directory.CreateDirectory (Path.Combine (
			Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "JumpIt")).FullName;

		/// <summary>No browser here: the address is printed.</summary>
		public static void OpenURL (string url) => Debug.Log ("OpenURL: " + url);
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

	public static class Screen
	{
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogError (object message) => Console.WriteLine ("Error: " + message);
	}

	/// <summary>Game Center / Play Games stand-in: sign-in succeeds and the best score of each leaderboard is kept.</summary>
	public static class Social
	{
		static readonly Dictionary<string, long> bestScores = new Dictionary<string, long> ();

		public static LocalUser localUser { get; } = new LocalUser ();

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			bestScores [board] = Math.Max (score, bestScores.GetValueOrDefault (board));
			callback (true);
		}

		public static void ShowLeaderboardUI ()
		{
			foreach (var entry in bestScores)
				Debug.Log ("Leaderboard " + entry.Key + ": " + entry.Value);
		}
	}

	public class LocalUser
	{
		public void Authenticate (Action<bool> callback) => callback (true);
	}

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute (float height) { }
	}

	public class Camera : Component
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public void Play () { }
	}

	public class Animator : Component
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		/// <summary>
		/// Values are only stored; no state machine runs and nothing reads them back, unlike
		/// Unity's Animator.
		/// </summary>
		public void SetBool (string name, bool value) => bools [name] = value;

		internal override Component CopyTo (GameObject owner)
		{
			var copy = (Animator)base.CopyTo (owner);
			copy.bools = new Dictionary<string, bool> (bools);
			return copy;
		}
	}

	public class ParticleSystem : Component
	{
		public Color startColor;
	}

	public class Material : Object
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class CanvasGroup : Component
	{
		public float alpha;
	}

	public class Texture2D : Object
	{
		public Texture2D (int width, int height) { this.width = width; this.height = height; }

		public int width { get; private set; }
		public int height { get; private set; }

		/// <summary>Decodes a PNG or JPEG and takes its size.</summary>
		public bool LoadImage (byte[] data)
		{
			// Only the width and height are kept and true is returned; Unity's LoadImage also
			// replaces the texture's pixels.
			ImageResult image = ImageResult.FromMemory (data, ColorComponents.RedGreenBlueAlpha);
			width = image.Width;
			height = image.Height;
			return true;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
		public string name;
	}

	/// <summary>A load takes effect at the end of the frame.</summary>
	public static class SceneManager
	{
		public static void LoadScene (int sceneBuildIndex) => Host.sceneToLoad = sceneBuildIndex;
		/// <summary>
		/// An unknown name gives index -1, so no load follows and nothing is logged; Unity logs an
		/// error for a scene that is not in the build.
		/// </summary>
		public static void LoadScene (string sceneName) => LoadScene (Host.scenes.FindIndex (s => s.name == sceneName));
		public static Scene GetActiveScene () => new Scene { buildIndex = Host.activeScene, name = Host.scenes [Host.activeScene].name };
	}
}
