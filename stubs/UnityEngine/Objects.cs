// Engine stand-in (not Unity): objects, components, transforms and behaviours, with Unity's lifecycle rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool distrutto;

		// A destroyed object compares equal to null, as in Unity.
		public static implicit operator bool(Object o) => !(o is null) && !o.distrutto;
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t)
		{
			if (obj) Engine.daDistruggere.Add((obj, Time.tempo + t));
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			// Unity ignores a non-root object and only logs a warning, but this stub marks the
			// object's root as persistent instead.
			var go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.persistente = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// This stub casts the original to GameObject, so passing a component throws. Unity
			// instead clones that component's object and returns the copied component.
			var copia = ((GameObject)original).Clona(null);
			copia.transform.position = position;
			copia.transform.rotation = rotation;
			return copia;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool attivo = true;
		internal bool persistente;
		internal readonly List<Component> componenti = new List<Component>();
		public Transform transform { get; private set; }
		public GameObject gameObject => this;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Aggancia(transform);
			Engine.oggetti.Add(this);
		}

		public bool activeSelf => attivo;
		public bool activeInHierarchy => attivo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool valore)
		{
			if (attivo == valore) return;
			var prima = Gerarchia().Where(g => g.activeInHierarchy).ToList();
			attivo = valore;
			if (valore) Engine.Risveglia(Gerarchia().Where(g => g.activeInHierarchy));
			else
				foreach (var g in prima)
					foreach (var b in g.componenti.OfType<Behaviour>().ToList())
					{
						if (b.enabled && b.svegliato) Engine.Chiama(b, "OnDisable");
						if (b is MonoBehaviour m) Engine.FermaCoroutine(m);
					}
		}

		internal IEnumerable<GameObject> Gerarchia()
		{
			yield return this;
			foreach (var c in transform.figli.ToList())
				foreach (var g in c.gameObject.Gerarchia()) yield return g;
		}

		internal void Aggancia(Component c)
		{
			c.gameObject = this;
			c.name = name;
			componenti.Add(c);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type tipo)
		{
			var c = (Component)Activator.CreateInstance(tipo);
			Aggancia(c);
			if (!Engine.costruendo && c is Behaviour b) Engine.Sveglia(b);
			return c;
		}

		public T GetComponent<T>() where T : class => componenti.FirstOrDefault(c => c is T && !c.distrutto) as T;
		public Component GetComponent(Type tipo) => componenti.FirstOrDefault(c => tipo.IsInstanceOfType(c) && !c.distrutto);
		public Component GetComponent(string tipo) => componenti.FirstOrDefault(c => c.GetType().Name == tipo && !c.distrutto);
		public T[] GetComponents<T>() where T : class => componenti.OfType<T>().ToArray();

		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public GUITexture guiTexture => GetComponent<GUITexture>();

		public void SendMessage(string metodo) => SendMessage(metodo, null);
		public void SendMessage(string metodo, object valore)
		{
			if (!activeInHierarchy) return;
			bool ricevuto = false;
			foreach (var c in componenti.ToList())
			{
				var m = Engine.Metodo(c.GetType(), metodo);
				if (m == null) continue;
				ricevuto = true;
				var par = m.GetParameters();
				object[] argomenti = par.Length == 0 ? null
					: new[] { valore is IConvertible && par[0].ParameterType != typeof(object) ? Convert.ChangeType(valore, par[0].ParameterType) : valore };
				Engine.Invoca(c, m, argomenti);
			}
			if (!ricevuto) Debug.LogError($"SendMessage {metodo} has no receiver on {name}");
		}

		/// <summary>
		/// This stub has an empty body, so the object keeps its pose. Unity poses the object as the
		/// clip is at that time.
		/// </summary>
		public void SampleAnimation(AnimationClip clip, float tempo) { }

		/// <summary>
		/// This stub matches the name exactly. In Unity a name containing '/' is read as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string nome) => Engine.Attivi().FirstOrDefault(g => g.name == nome);
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Attivi().FirstOrDefault(g => g.tag == tag);
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Attivi().Where(g => g.tag == tag).ToArray();

		// Instantiate: a copy of the object, its components and its children; references inside the
		// copied hierarchy are pointed at the copies, as Unity does.
		internal GameObject Clona(Transform genitore)
		{
			var mappa = new Dictionary<object, object>();
			var copia = Copia(genitore, mappa);
			copia.name = name + "(Clone)";
			foreach (var c in mappa.Values.OfType<Component>())
				for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is object v && mappa.TryGetValue(v, out var nuovo)) f.SetValue(c, nuovo);
			if (!Engine.costruendo) Engine.Risveglia(copia.Gerarchia().Where(g => g.activeInHierarchy));
			return copia;
		}

		GameObject Copia(Transform genitore, Dictionary<object, object> mappa)
		{
			var g = new GameObject(name) { tag = tag, layer = layer, attivo = attivo };
			mappa[this] = g;
			mappa[transform] = g.transform;
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			g.transform.localScale = transform.localScale;
			if (genitore != null) g.transform.Genitore(genitore);
			foreach (var c in componenti.Where(c => !(c is Transform)))
			{
				var n = c.Copia();
				g.Aggancia(n);
				mappa[c] = n;
			}
			foreach (var f in transform.figli.ToList()) f.gameObject.Copia(g.transform, mappa);
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		internal virtual Component Copia()
		{
			var c = (Component)MemberwiseClone();
			if (c is MonoBehaviour m) { m.svegliato = false; m.avviato = false; }
			return c;
		}

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public Component GetComponent(Type tipo) => gameObject.GetComponent(tipo);
		public Component GetComponent(string tipo) => gameObject.GetComponent(tipo);
		public void SendMessage(string metodo) => gameObject.SendMessage(metodo);
		public void SendMessage(string metodo, object valore) => gameObject.SendMessage(metodo, valore);

		public Rigidbody rigidbody => gameObject.rigidbody;
		public Collider collider => gameObject.collider;
		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => gameObject.audio;
		public Animation animation => gameObject.animation;
		public ParticleSystem particleSystem => gameObject.particleSystem;
		public GUITexture guiTexture => gameObject.guiTexture;
	}

	public class Behaviour : Component
	{
		bool abilitato = true;
		internal bool svegliato;
		public bool enabled
		{
			get => abilitato;
			set
			{
				if (abilitato == value) return;
				abilitato = value;
				if (!svegliato || !gameObject.activeInHierarchy) return;
				Engine.Chiama(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool avviato;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError($"Coroutine couldn't be started because {name} is inactive");
				return null;
			}
			var c = new Coroutine(this, routine);
			Engine.coroutine.Add(c);
			c.Avanza();
			return c;
		}

		public void StopAllCoroutines() => Engine.FermaCoroutine(this);

		public static void print(object messaggio) => Debug.Log(messaggio);
	}

	public class Transform : Component
	{
		internal readonly List<Transform> figli = new List<Transform>();
		Transform genitore;
		public Vector3 localPosition;
		Quaternion rotazioneLocale = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Quaternion localRotation { get => rotazioneLocale; set => rotazioneLocale = value.Normalized(); }

		public Transform parent
		{
			get => genitore;
			set
			{
				// Only world position and rotation are kept across the new parent, and localScale
				// stays as it was. Unity also adjusts localScale to keep the world scale.
				var pos = position; var rot = rotation;
				Genitore(value);
				position = pos; rotation = rot;
			}
		}

		internal void Genitore(Transform nuovo)
		{
			genitore?.figli.Remove(this);
			genitore = nuovo;
			nuovo?.figli.Add(this);
		}

		public Transform root => genitore == null ? this : genitore.root;

		public Vector3 lossyScale => genitore == null ? localScale : Vector3.Scale(genitore.lossyScale, localScale);

		public Vector3 position
		{
			get => genitore == null ? localPosition : genitore.TransformPoint(localPosition);
			set => localPosition = genitore == null ? value : genitore.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => genitore == null ? localRotation : genitore.rotation * localRotation;
			set => localRotation = genitore == null ? value : Quaternion.Inverse(genitore.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var s = lossyScale;
			var l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

		public void Translate(Vector3 d) => position += rotation * d;
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float secondi;
		public WaitForSeconds(float seconds) { secondi = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour padrone;
		readonly IEnumerator routine;
		internal bool finita, fineFrame;
		internal double sveglia;
		internal int frame;

		internal Coroutine(MonoBehaviour padrone, IEnumerator routine) { this.padrone = padrone; this.routine = routine; }

		internal bool Pronta(bool fineDelFrame)
		{
			if (finita) return false;
			if (fineFrame) return fineDelFrame;
			return !fineDelFrame && frame < Time.frameCount && Time.tempo >= sveglia;
		}

		// Runs to the next yield: null waits a frame, WaitForSeconds scaled time, WaitForEndOfFrame the frame's end.
		internal void Avanza()
		{
			fineFrame = false; sveglia = 0;
			bool avanti;
			try { avanti = routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); finita = true; return; }
			if (!avanti) { finita = true; return; }
			frame = Time.frameCount;
			if (routine.Current is WaitForSeconds w) sveglia = Time.tempo + w.secondi;
			else if (routine.Current is WaitForEndOfFrame) fineFrame = true;
		}
	}
}
