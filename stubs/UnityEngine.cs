// Stand-in for the Unity engine and its UI (UnityEngine, UnityEngine.UI): only the members that the
// game's scripts call, and a frame loop (Engine) that does the engine's part. The host builds the scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		public static implicit operator bool(Object o) => o is not null && !o.destroyed && !(o is Component c && c.gameObject is { destroyed: true });
		/// <summary>
		/// Marks the object destroyed at once, unlike Unity, which delays destruction to the end of
		/// the frame.
		/// </summary>
		public static void Destroy(Object o)
		{
			o.destroyed = true;
			Engine.objects.Remove(o as GameObject);
		}
	}

	public class GameObject : Object
	{
		public readonly Transform transform;
		public readonly List<Component> components = new();
		bool active = true;
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => active = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position, eulerAngles;
		Transform parentTransform;
		readonly List<Transform> children = new();
		public Transform parent
		{
			get => parentTransform;
			// A null parent throws here, unlike Unity, where it makes the object a root; the old
			// parent keeps it among its children.
			set { parentTransform = value; value.children.Add(this); }
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Angles are added without wrapping, unlike Unity, whose eulerAngles stay within 0 to 360.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) => eulerAngles += new Vector3(xAngle, yAngle, zAngle);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
		public static void print(object message) => Debug.Log(message);
	}

	/// <summary>The engine's part: scenes in build order, built by the host; Awake, Start, Update, coroutines.</summary>
	public static class Engine
	{
		public static float step = 0.05f;
		public static string[] levels;
		public static Action<string> build;
		public static readonly List<GameObject> objects = new();
		internal static int? pending;
		static readonly Dictionary<IEnumerator, float> waits = new();

		public static void Frame()
		{
			Time.unscaledDeltaTime = step;
			Time.deltaTime = step * Time.timeScale;
			foreach (var script in Scripts())
				if (script.enabled && script.gameObject.activeInHierarchy)
					Call(script, "Update");
			foreach (var routine in waits.Keys.ToList())
				if ((waits[routine] -= Time.deltaTime) <= 0)
					Resume(routine);
			if (pending is int level)
				Load(level);
		}

		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
				waits[routine] = (routine.Current as WaitForSeconds)?.seconds ?? 0;
			else
				waits.Remove(routine);
		}

		static void Load(int level)
		{
			pending = null;
			objects.ForEach(o => o.destroyed = true);
			objects.Clear();
			waits.Clear();
			Application.loadedLevel = level;
			build(levels[level]);
			var scripts = Scripts();
			scripts.ForEach(s => Call(s, "Awake"));
			scripts.ForEach(s => Call(s, "Start"));
		}

		static List<MonoBehaviour> Scripts() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		static void Call(MonoBehaviour script, string method) =>
			script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
	}

	public static class Application
	{
		public static int loadedLevel;
		public static void LoadLevel(int index) => Engine.pending = index;
		public static void LoadLevel(string name) => LoadLevel(Array.IndexOf(Engine.levels, name));
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, unscaledDeltaTime;
	}

	public record WaitForSeconds(float seconds);

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory, unlike Unity, which saves them between runs.
		/// </summary>
		public static readonly Dictionary<string, int> saved = new();
		public static void SetInt(string key, int value) => saved[key] = value;
		public static int GetInt(string key) => saved.GetValueOrDefault(key);
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true for good, unlike Unity, where it turns false when the clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Mathf
	{
		public static float Round(float f) => MathF.Round(f);
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color white => new(1, 1, 1, 1);
		public static Color red => new(1, 0, 0, 1);
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Image : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Slider : MonoBehaviour
	{
		float current;
		public readonly SliderEvent onValueChanged = new();
		public float value
		{
			get => current;
			set
			{
				// The range is fixed at 0 to 1, unlike Unity's Slider, whose minValue and maxValue
				// can be set.
				value = Math.Clamp(value, 0, 1);
				if (value == current)
					return;
				current = value;
				onValueChanged.listeners?.Invoke(value);
			}
		}
	}

	public class SliderEvent
	{
		internal Action<float> listeners;
		public void AddListener(Action<float> call) => listeners += call;
	}
}
