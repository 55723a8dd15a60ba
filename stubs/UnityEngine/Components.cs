// Engine stand-in (not Unity): components that only hold state for the scripts; nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
	public enum FontStyle { Normal, Bold }

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offset = new Dictionary<string, Vector2>();
		public Material(string name = "Material") { this.name = name; }
		/// <summary>
		/// Unlike Unity, whose copy constructor carries over the source's properties, this copy
		/// starts with no texture offsets.
		/// </summary>
		public Material(Material origine) { name = origine.name + " (Instance)"; }
		public void SetTextureOffset(string proprieta, Vector2 valore) => offset[proprieta] = valore;
		public Vector2 GetTextureOffset(string proprieta) => offset.TryGetValue(proprieta, out var v) ? v : new Vector2(0, 0);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		bool istanza;
		// The first read gives this renderer its own copy of the shared material, as Unity does.
		public Material material
		{
			get { if (!istanza) { sharedMaterial = new Material(sharedMaterial); istanza = true; } return sharedMaterial; }
			set { sharedMaterial = value; istanza = true; }
		}
	}

	public class Mesh : Object { public Mesh(string name = "Mesh") { this.name = name; } }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class TrailRenderer : Renderer { public float time = 1; }

	public class TextMesh : Component
	{
		public string text = "";
		public int fontSize;
		public FontStyle fontStyle;
	}

	public class GUIText : Behaviour { public string text = ""; }

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f); // Unity's default grey
		public Rect pixelInset;
	}

	public class RectTransform : Component { public Vector2 sizeDelta; }

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main => Engine.Attivi().Where(g => g.tag == "MainCamera")
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

		// An orthographic camera: the ray leaves the point of the view under the screen position.
		public Ray ScreenPointToRay(Vector3 punto)
		{
			// Projection is ignored: a perspective camera, Unity's default, would cast its ray
			// from the camera through the point, but here every ray is parallel to the view.
			float aspetto = (float)Screen.width / Screen.height;
			var t = transform;
			var origine = t.position + t.right * ((punto.x / Screen.width - 0.5f) * 2 * orthographicSize * aspetto)
				+ t.up * ((punto.y / Screen.height - 0.5f) * 2 * orthographicSize);
			return new Ray(origine, t.forward);
		}
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name = "clip", float length = 1) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, loop;
		public float volume = 1;
		bool suona;
		double inizio, fermoA = -1;

		// Plays its clip in real time until Stop, Pause or the clip's end; with no clip nothing plays.
		public bool isPlaying => suona && clip != null && (loop || Time.tempoReale - inizio < clip.length);

		public void Play()
		{
			inizio = Time.tempoReale - (fermoA >= 0 ? fermoA : 0);
			fermoA = -1; suona = true;
		}
		public void Stop() { suona = false; fermoA = -1; }
		public void Pause()
		{
			if (isPlaying) fermoA = Time.tempoReale - inizio;
			suona = false;
		}
	}

	public class AnimationClip : Object
	{
		public float length = 1;
		public WrapMode wrapMode;
		public AnimationClip(string name = "clip", float length = 1, WrapMode wrapMode = WrapMode.Default)
		{ this.name = name; this.length = length; this.wrapMode = wrapMode; }
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float speed = 1;
		public WrapMode wrapMode;
		public float length => clip.length;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		readonly Dictionary<string, AnimationState> stati = new Dictionary<string, AnimationState>();
		AnimationState corrente;
		double inizio;

		public void AddClip(AnimationClip c, string nome)
		{
			stati[nome] = new AnimationState { clip = c, name = nome, wrapMode = c.wrapMode };
			if (clip == null) clip = c;
		}

		public AnimationState this[string nome] => stati.TryGetValue(nome, out var s) ? s : null;

		public bool isPlaying => corrente != null && InCorso(corrente);
		public bool IsPlaying(string nome) => corrente != null && corrente.name == nome && InCorso(corrente);

		bool InCorso(AnimationState s)
		{
			var modo = s.wrapMode == WrapMode.Default ? s.clip.wrapMode : s.wrapMode;
			if (modo == WrapMode.Loop) return true;
			return (Time.tempo - inizio) * System.Math.Abs(s.speed) < s.length;
		}

		public bool Play() => clip != null && Play(stati.Values.First(s => s.clip == clip).name);
		public bool Play(string nome)
		{
			if (!stati.TryGetValue(nome, out var s)) { Debug.LogError($"Animation '{nome}' not found on {name}"); return false; }
			corrente = s; inizio = Time.tempo;
			return true;
		}
		// A cross-fade to the clip already playing keeps it going.
		public void CrossFade(string nome) => CrossFade(nome, 0.3f);
		/// <summary>
		/// The duration is ignored: the clip starts at once with no blend, where Unity fades over
		/// that time.
		/// </summary>
		public void CrossFade(string nome, float durata)
		{
			if (IsPlaying(nome)) return;
			Play(nome);
		}
		public void Stop() => corrente = null;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}
}
