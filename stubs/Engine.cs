// Stand-in for the Unity engine: only the members that the game's scripts, the example and the tests call,
// and a plain player loop (EngineLoop) that the host drives in place of Unity's editor and player. Nothing
// is drawn or heard; the screen is the x-y plane, where a click hits the box of an object's Collider.
// Scale plays no part in positions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		/// <summary>
		/// Returns the bare name; Unity's ToString adds the type in parentheses.
		/// </summary>
		public override string ToString()
		{
			return name;
		}

		internal virtual Object Copy()
		{
			return (Object)MemberwiseClone();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).kept = true;
		}

		/// <summary>
		/// Destroys at once and sends OnDestroy immediately, whereas Unity delays destruction until
		/// after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject) {
				foreach (Transform child in gameObject.transform.children.ToArray()) {
					Destroy(child.gameObject);
				}
				foreach (Component component in gameObject.components.ToArray()) {
					Destroy(component);
				}
				gameObject.transform.parent = null;
				EngineLoop.objects.Remove(gameObject);
			} else if (obj is Component component) {
				component.gameObject.components.Remove(component);
				if (component is MonoBehaviour behaviour && behaviour.awake && !behaviour.destroyed) {
					behaviour.Call("OnDestroy");
				}
			}
			obj.destroyed = true;
		}

		public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
		{
			return EngineLoop.objects.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Clones the GameObject with its children and components. A clone's references to parts of the
		/// original point at the clone's own parts; its scripts wake as the clone joins the scene.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			// The clone keeps the original's name, where Unity appends (Clone).
			GameObject copy = ((GameObject)(Object)original).Clone(map, null);
			foreach (Component component in map.Values.OfType<Component>()) {
				for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = field.GetValue(component);
						if (value is Object part && map.ContainsKey(part)) {
							field.SetValue(component, map[part]);
						} else if (value is Object[] parts) {
							Array copies = (Array)parts.Clone();
							for (int i = 0; i < parts.Length; i++) {
								if (parts[i] != null && map.ContainsKey(parts[i])) {
									copies.SetValue(map[parts[i]], i);
								}
							}
							field.SetValue(component, copies);
						}
					}
				}
			}
			EngineLoop.WakeAll();
			return (T)(Object)copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;
		internal readonly bool asset = EngineLoop.buildingAssets;
		public readonly Transform transform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (!asset) {
				EngineLoop.objects.Add(this);
			}
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject gameObject {
			get { return this; }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour && !asset && !EngineLoop.loading && activeInHierarchy) {
				behaviour.Wake();
			}
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Searches inactive children too; Unity's default skips components on inactive objects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : class
		{
			return GetComponent<T>() ?? transform.children.Select(child => child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
		}

		/// <summary>
		/// Sends no OnEnable or OnDisable, unlike Unity, and activating wakes every sleeping script
		/// in the scene, not only this object's.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) {
				EngineLoop.WakeAll();
			}
		}

		/// <summary>
		/// A script without the method is skipped silently; Unity's default RequireReceiver logs an
		/// error when no script has it.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) {
				behaviour.Call(methodName, value);
			}
		}

		/// <summary>
		/// Matches the name only; Unity also accepts a slash-separated hierarchy path.
		/// </summary>
		public static GameObject Find(string name)
		{
			return FindObjectsOfType<GameObject>().FirstOrDefault(g => g.name == name);
		}

		internal GameObject Clone(Dictionary<Object, Object> map, Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.activeSelf = activeSelf;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			copy.transform.parent = parent;
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (Component component in components.Skip(1)) {
				Component part = (Component)component.Copy();
				part.gameObject = copy;
				copy.components.Add(part);
				map[component] = part;
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Clone(map, copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			// Keeps localPosition, so the world position shifts with the new parent; Unity's
			// parent setter keeps the world position.
			set {
				if (parentTransform) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value) {
					value.children.Add(this);
				}
			}
		}

		public Vector3 position {
			get { return parentTransform ? parentTransform.TransformPoint(localPosition) : localPosition; }
			set { localPosition = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position) : value; }
		}

		public Quaternion rotation {
			get { return parentTransform ? parentTransform.rotation * localRotation : localRotation; }
			set { localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + rotation * point;
		}

		public Vector3 TransformPoint(float x, float y, float z)
		{
			return TransformPoint(new Vector3(x, y, z));
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake;
		internal bool started;

		internal void Wake()
		{
			awake = true;
			Call("Awake");
		}

		/// <summary>
		/// Calls the script's own method of that name and number of parameters, private or not, as Unity
		/// sends its messages; a script without it is left alone.
		/// </summary>
		internal object Call(string methodName, params object[] args)
		{
			for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (method.Name == methodName && method.GetParameters().Length == args.Length) {
						return method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
					}
				}
			}
			return null;
		}

		public void StartCoroutine(IEnumerator routine)
		{
			EngineLoop.Resume(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			EngineLoop.invokes.Add((this, methodName, Time.time + time));
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		internal override Object Copy()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.awake = copy.started = false;
			return copy;
		}
	}

	/// <summary>
	/// The player loop, driven by the host. Frame() runs one frame of frameTime seconds: Start (a coroutine
	/// where it returns IEnumerator) before a script's first Update, Update for the enabled scripts of
	/// active objects, then the due Invokes and coroutines. Scenes are built by the actions that the host
	/// registers under their names; objects made while buildingAssets is set are prefabs, outside any scene.
	/// </summary>
	public static class EngineLoop
	{
		public static float frameTime = 0.02f;
		public static bool buildingAssets;
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static bool loading;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(MonoBehaviour owner, IEnumerator steps, float until, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
		static int frameCount;

		/// <summary>
		/// No FixedUpdate, LateUpdate or OnEnable is ever sent, unlike Unity's player loop.
		/// </summary>
		public static void Frame()
		{
			Time.time += Time.deltaTime;
			frameCount++;
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>()) {
				if (Live(behaviour) && !behaviour.started) {
					behaviour.started = true;
					if (behaviour.Call("Start") is IEnumerator steps) {
						behaviour.StartCoroutine(steps);
					}
				}
			}
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>()) {
				if (Live(behaviour) && behaviour.started) {
					behaviour.Call("Update");
				}
			}
			foreach (var call in invokes.Where(call => Time.time >= call.at).ToArray()) {
				invokes.Remove(call);
				if (call.owner) {
					call.owner.Call(call.method);
				}
			}
			foreach (var routine in routines.Where(routine => routine.frame < frameCount && Time.time >= routine.until).ToArray()) {
				routines.Remove(routine);
				if (routine.owner) {
					Resume(routine.owner, routine.steps);
				}
			}
			Input.wasHeld = Input.mouseHeld;
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--) {
				Frame();
			}
		}

		static bool Live(MonoBehaviour behaviour)
		{
			return behaviour && behaviour.awake && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator steps)
		{
			if (steps.MoveNext()) {
				WaitForSeconds wait = steps.Current as WaitForSeconds;
				routines.Add((owner, steps, Time.time + (wait == null ? 0 : wait.seconds), frameCount));
			}
		}

		internal static void WakeAll()
		{
			if (!loading) {
				foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>()) {
					if (behaviour && !behaviour.awake) {
						behaviour.Wake();
					}
				}
			}
		}

		internal static void Load(string name)
		{
			foreach (GameObject gameObject in objects.ToArray()) {
				if (gameObject && !gameObject.transform.parent && !gameObject.kept) {
					Object.Destroy(gameObject);
				}
			}
			loading = true;
			if (scenes.TryGetValue(name, out Action build)) {
				build();
			}
			loading = false;
			WakeAll();
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; private set; } = "";

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			EngineLoop.Load(name);
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;

		public static float time { get; internal set; }

		public static float deltaTime {
			get { return EngineLoop.frameTime * timeScale; }
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768; Unity reports the real screen size.
		/// </summary>
		public const int width = 1024;
		public const int height = 768;
	}

	/// <summary>
	/// The host sets mousePosition and mouseHeld; a button goes down or up on the frame where mouseHeld changes.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		internal static bool wasHeld;

		/// <summary>
		/// The button number is ignored: every button reads as the one mouseHeld flag, unlike
		/// Unity's separate buttons.
		/// </summary>
		public static bool GetMouseButton(int button)
		{
			return mouseHeld;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return mouseHeld && !wasHeld;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return !mouseHeld && wasHeld;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only; Unity saves prefs between runs.
		/// </summary>
		public static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return values.GetValueOrDefault(key);
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			// Takes the first Collider, in object order, whose box holds the point, where Unity
			// returns the nearest hit along the ray.
			Collider hit = Object.FindObjectsOfType<Collider>().FirstOrDefault(collider => collider.Holds(ray.origin));
			hitInfo = new RaycastHit { transform = hit ? hit.transform : null };
			return hit;
		}
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public class Collider : Component
	{
		internal bool Holds(Vector3 point)
		{
			Vector3 centre = transform.position;
			Vector3 size = transform.localScale;
			return Math.Abs(point.x - centre.x) <= size.x / 2 && Math.Abs(point.y - centre.y) <= size.y / 2;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main {
			get { return Object.FindObjectOfType<Camera>(); }
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray { origin = position };
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D(string name)
		{
			this.name = name;
		}
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		internal override Object Copy()
		{
			Renderer copy = (Renderer)base.Copy();
			copy.material = (Material)material.Copy();
			return copy;
		}
	}

	/// <summary>
	/// Sits inside the screen rectangle pixelInset, placed at its transform's viewport position.
	/// </summary>
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 viewport = transform.position;
			return pixelInset.Contains(new Vector2(screenPosition.x - viewport.x * Screen.width, screenPosition.y - viewport.y * Screen.height));
		}
	}

	/// <summary>
	/// Fetches nothing: its texture is a Texture2D named after the URL.
	/// </summary>
	public class WWW : IDisposable
	{
		public readonly Texture2D texture;

		public WWW(string url)
		{
			texture = new Texture2D(url);
		}

		public void Dispose()
		{
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip lastOneShot;

		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop, since no clip ever ends; in Unity it turns false when
		/// playback finishes.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			lastOneShot = clip;
			Debug.Log("PlayOneShot " + clip + " at " + volumeScale);
		}
	}

	public class Animator : Behaviour
	{
		public string trigger;

		public void SetTrigger(string name)
		{
			trigger = name;
		}
	}

	public class GUIStyle
	{
	}

	public class AsyncOperation
	{
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	public class HideInInspector : Attribute
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public float fillAmount = 1;
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	/// <summary>
	/// Empty: the menu page only names this namespace.
	/// </summary>
	public class GameCenterPlatform
	{
	}
}
