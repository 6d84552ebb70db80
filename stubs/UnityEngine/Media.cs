// Stand-in for Unity's audio, rendering, UI, UnityEvent, Debug, Resources and Unity Ads: it keeps state and prints; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class MediaHost
	{
		internal static void Reset()
		{
			Resources.loaded.Clear();
			RenderSettings.ambientSkyColor = new Color(0.212f, 0.227f, 0.259f, 1f);
			Advertisements.Advertisement.Reset();
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>
		/// Takes a length in seconds, whereas Unity's AudioClip.Create takes a sample count, a
		/// channel count and a frequency.
		/// </summary>
		public static AudioClip Create(string name, float length)
		{
			return new AudioClip { name = name, length = length };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		public float time { get; set; }
		public List<AudioClip> Played = new List<AudioClip>();
		public AudioClip lastPlayed { get { return Played.Count > 0 ? Played[Played.Count - 1] : null; } }

		public void Play()
		{
			if (clip == null) return;
			time = 0f;
			isPlaying = true;
			Played.Add(clip);
		}
		public void Stop() { isPlaying = false; time = 0f; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		/// <summary>
		/// volumeScale is ignored here; Unity scales the shot's volume by it.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null)
			{
				Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
				return;
			}
			Played.Add(clip);
		}

		internal override void EngineUpdate()
		{
			if (isPlaying && clip != null)
			{
				time += Time.unscaledDeltaTime;
				if (time >= clip.length)
				{
					if (loop) time -= clip.length;
					else Stop();
				}
			}
		}

		internal override void OnCloned()
		{
			Played = new List<AudioClip>();
			isPlaying = false;
		}
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			color = source.color;
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		/// <summary>
		/// Only the enabled and active state count here; in Unity, isVisible reports whether any
		/// camera renders the object.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public Material[] materials { get; set; } = new Material[0];
		public Material sharedMaterial
		{
			get { return materials.Length > 0 ? materials[0] : null; }
			set
			{
				if (materials.Length == 0) materials = new Material[1];
				materials[0] = value;
			}
		}
		/// <summary>
		/// Returns the shared material itself; Unity's material getter first gives this renderer
		/// its own copy.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }

		internal override void OnCloned() { materials = (Material[])materials.Clone(); }
	}

	public class MeshRenderer : Renderer { }

	public class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;
		public Color color { get; set; } = Color.white;
		public float range { get; set; } = 10f;
	}

	public static class RenderSettings
	{
		public static Color ambientSkyColor { get; set; } = new Color(0.212f, 0.227f, 0.259f, 1f);
	}

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float aspect { get { return Screen.width / (float)Screen.height; } }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.Live)
				{
					if (!go.activeInHierarchy || !go.CompareTag("MainCamera")) continue;
					foreach (Camera cam in go.GetComponents<Camera>())
						if (cam.enabled) return cam;
				}
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float tanHalf = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float x = (2f * position.x / Screen.width - 1f) * tanHalf * aspect;
			float y = (2f * position.y / Screen.height - 1f) * tanHalf;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
		}
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }
		public bool isStopped { get { return !isPlaying && !isPaused; } }
		public float time { get; set; }

		void Each(bool withChildren, Action<ParticleSystem> act)
		{
			act(this);
			if (!withChildren) return;
			foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
				if (!ReferenceEquals(ps, this)) act(ps);
		}

		public void Play(bool withChildren = true)
		{
			Each(withChildren, ps =>
			{
				if (!ps.isPaused) ps.time = 0f;
				ps.isPlaying = true;
				ps.isPaused = false;
			});
		}
		public void Stop(bool withChildren = true)
		{
			Each(withChildren, ps => { ps.isPlaying = false; ps.isPaused = false; });
		}
		public void Pause(bool withChildren = true)
		{
			Each(withChildren, ps => { if (ps.isPlaying) { ps.isPlaying = false; ps.isPaused = true; } });
		}
		public void Simulate(float t, bool withChildren = true, bool restart = true)
		{
			Each(withChildren, ps =>
			{
				if (restart) ps.time = 0f;
				ps.time += t;
				ps.isPlaying = false;
				ps.isPaused = true;
			});
		}

		internal override void EngineUpdate()
		{
			if (isPlaying) time += Time.deltaTime;
		}

		internal override void OnCloned()
		{
			isPlaying = isPaused = false;
			time = 0f;
		}
	}

	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Console.Out.WriteLine(Text(message)); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + Text(message)); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + Text(message)); }
		/// <summary>
		/// These draw nothing here; Unity draws the lines in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>
		/// Never returns null: a missing asset is created on the spot, and an AudioClip made this
		/// way is always one second long; Unity returns null when no asset exists at the path.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			string key = typeof(T).FullName + ":" + path;
			if (loaded.TryGetValue(key, out Object found) && found != null) return (T)found;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Object asset;
			if (typeof(T) == typeof(AudioClip)) asset = AudioClip.Create(name, 1f);
			else
			{
				asset = (Object)Activator.CreateInstance(typeof(T), true);
				asset.name = name;
			}
			loaded[key] = asset;
			return (T)asset;
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray()) call();
		}

		internal void CopyTo(UnityEvent other) { other.listeners = new List<UnityAction>(listeners); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Image : Graphic
	{
		float fill = 1f;

		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}

	public class Selectable : Behaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		internal override void OnCloned()
		{
			ButtonClickedEvent copy = new ButtonClickedEvent();
			onClick.CopyTo(copy);
			onClick = copy;
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }
		public static string gameId { get; private set; }
		public static bool testMode { get; private set; }

		public static void Initialize(string gameId, bool testMode)
		{
			Advertisement.gameId = gameId;
			Advertisement.testMode = testMode;
			isInitialized = true;
		}

		internal static void Reset() { isInitialized = testMode = false; gameId = null; }

		/// <summary>
		/// The placement id is ignored, and readiness follows only Initialize; the Unity Ads SDK
		/// reports a placement ready only once its ad has loaded.
		/// </summary>
		public static bool IsReady(string placementId = null) { return isInitialized; }

		public static void Show(string placementId, ShowOptions options)
		{
			// After Initialize every call reports Finished at once, with no ad shown.
			ShowResult result = isInitialized ? ShowResult.Finished : ShowResult.Failed;
			Debug.Log("Advertisement: " + placementId + " shown (no video plays here): " + result);
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}
	}
}

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
}

namespace UnityEngine.Video
{
	public class VideoPlayer : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
