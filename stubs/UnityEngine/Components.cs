// Stand-in for the Unity engine's drawing, sound, animation and physics components (not the real
// engine): records only, keeping what src/ sets on them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class Material : Object
	{
		public readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetFloat(string property, float value) { values[property] = value; }
		public void SetColor(string property, Color value) { values[property] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		public readonly Vector3[] positions = new Vector3[2];
		public Color startColor = Color.white, endColor = Color.white;
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class ParticleSystem : Component
	{
		public float startRotation;
	}

	public class BoxCollider2D : Behaviour { }

	/// <summary>Remembers its triggers; never in a transition.</summary>
	public class Animator : Behaviour
	{
		public readonly List<string> triggers = new List<string>();
		public float speed = 1f;
		public void SetTrigger(string name) { triggers.Add(name); }
		public bool IsInTransition(int layer) { return false; }
	}

	/// <summary>Remembers the clips it played, only while its object is active.</summary>
	public class AudioSource : Behaviour
	{
		public readonly List<string> played = new List<string>();
		public float volume = 1f;
		public bool isPlaying;

		public void PlayOneShot(AudioClip clip)
		{
			if (isActiveAndEnabled)
				played.Add(clip == null ? "(none)" : clip.name);
		}

		public void Play()
		{
			if (!isActiveAndEnabled)
				return;
			isPlaying = true;
			played.Add("(play)");
		}

		public void Stop() { isPlaying = false; }
	}

	public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public Sprite overrideSprite;
		public float fillAmount = 1f;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable { }

	public class GraphicRaycaster : Behaviour { }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { }
}
