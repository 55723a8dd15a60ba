// Engine stand-in (not Unity): the host API that example/ and the tests use to register levels, run
// frames and set input, and the loop that calls the scripts in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> oggetti = new List<GameObject>();
		internal static readonly List<Coroutine> coroutine = new List<Coroutine>();
		internal static readonly List<(Object obj, double quando)> daDistruggere = new List<(Object, double)>();
		static readonly List<(string nome, Action costruisci)> livelli = new List<(string, Action)>();
		internal static bool costruendo;
		static int livelloDaCaricare = -1;
		public static bool finito { get; internal set; }
		/// <summary>Seconds of one frame (before timeScale).</summary>
		public static float passo = 0.02f;
		/// <summary>Every error and exception the scripts logged, in order.</summary>
		public static readonly List<string> errori = new List<string>();
		/// <summary>Called with each level's name as it loads.</summary>
		public static Action<string> livelloCaricato;

		/// <summary>Empties the engine: objects, levels, time, input, prefs (read again from the file).</summary>
		public static void Reimposta()
		{
			oggetti.Clear(); coroutine.Clear(); daDistruggere.Clear(); livelli.Clear(); errori.Clear();
			livelloDaCaricare = -1; finito = false; livelloCaricato = null; sotto = premuto = null;
			Time.Reimposta(); Input.Reimposta(); PlayerPrefs.Reimposta(); Physics.Reimposta();
			Application.Reimposta(); Screen.showCursor = true; Screen.sleepTimeout = 0;
		}

		public static void RegistraLivello(string nome, Action costruisci) => livelli.Add((nome, costruisci));

		/// <summary>Loads level 0 at once, as the player does at launch.</summary>
		public static void Avvia() => Carica(0, false);

		/// <summary>Builds a level's objects now, waking them once the whole build has run.</summary>
		public static void Costruisci(Action costruisci)
		{
			int prima = oggetti.Count;
			costruendo = true;
			try { costruisci(); }
			finally { costruendo = false; }
			Risveglia(oggetti.Skip(prima).Where(g => g.activeInHierarchy).ToList());
		}

		internal static void RichiediLivello(int indice) => livelloDaCaricare = indice;
		internal static int IndiceLivello(string nome) => livelli.FindIndex(l => l.nome == nome);
		internal static string NomeLivello(int i) => i >= 0 && i < livelli.Count ? livelli[i].nome : null;

		static void Carica(int indice, bool avvisa)
		{
			if (indice < 0 || indice >= livelli.Count) { Debug.LogError($"Level {indice} is not registered"); return; }
			foreach (var g in oggetti.Where(g => !g.transform.root.gameObject.persistente).ToList())
			{
				if (g.transform.parent == null) g.SetActive(false);
				g.distrutto = true;
				foreach (var c in g.componenti) c.distrutto = true;
				oggetti.Remove(g);
			}
			coroutine.RemoveAll(c => !c.padrone);
			Application.loadedLevel = indice;
			Application.loadedLevelName = livelli[indice].nome;
			livelloCaricato?.Invoke(livelli[indice].nome);
			Costruisci(livelli[indice].costruisci);
			if (avvisa)
				foreach (var c in Attivi().SelectMany(g => g.componenti).ToList())
					Chiama(c, "OnLevelWasLoaded", indice);
		}

		internal static IEnumerable<GameObject> Attivi() => oggetti.Where(g => !g.distrutto && g.activeInHierarchy);

		static List<MonoBehaviour> Vivi() => Attivi().SelectMany(g => g.componenti.OfType<MonoBehaviour>())
			.Where(m => m.enabled && !m.distrutto && m.svegliato).ToList();

		/// <summary>Runs one frame, in Unity's order.</summary>
		public static void Frame()
		{
			if (finito) return;
			Time.Avanza(passo);
			foreach (var m in Vivi().Where(m => !m.avviato))
			{
				if (m.avviato || !m.enabled || !m.gameObject.activeInHierarchy) continue;
				m.avviato = true;
				Chiama(m, "Start");
			}
			// FixedUpdate runs exactly once a frame with the frame's step, whereas Unity runs it
			// zero or more times at its own fixed step.
			Tutti("FixedUpdate");
			Physics.Passo(Time.deltaTime);
			Mouse();
			Tutti("Update");
			Riprendi(false);
			Tutti("LateUpdate");
			Riprendi(true);
			foreach (var d in daDistruggere.Where(d => d.quando <= Time.tempo).ToList())
			{
				daDistruggere.Remove(d);
				Elimina(d.obj);
			}
			if (livelloDaCaricare >= 0)
			{
				int i = livelloDaCaricare;
				livelloDaCaricare = -1;
				Carica(i, true);
			}
			Input.FineFrame();
		}

		// Each started script still enabled and active when its turn comes.
		static void Tutti(string metodo)
		{
			foreach (var m in Vivi().Where(m => m.avviato)) if (m.enabled && m.gameObject.activeInHierarchy) Chiama(m, metodo);
		}

		/// <summary>Runs frames for this many seconds of unscaled time.</summary>
		public static void Secondi(float secondi)
		{
			for (float t = 0; t < secondi - 1e-4f && !finito; t += passo) Frame();
		}

		static GameObject sotto, premuto;

		// OnMouse* for the collider under Input.mousePosition seen from the main camera; Mouse0 is the button.
		static void Mouse()
		{
			var cam = Camera.main;
			GameObject ora = null;
			if (cam && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out var hit)) ora = hit.collider.gameObject;
			if (sotto && sotto != ora) Messaggio(sotto, "OnMouseExit");
			if (ora && ora != sotto) Messaggio(ora, "OnMouseEnter");
			sotto = ora;
			if (ora) Messaggio(ora, "OnMouseOver");
			if (Input.GetKeyDown(KeyCode.Mouse0) && ora) { premuto = ora; Messaggio(ora, "OnMouseDown"); }
			if (Input.GetKeyUp(KeyCode.Mouse0) && premuto) { Messaggio(premuto, "OnMouseUp"); premuto = null; }
		}

		static void Messaggio(GameObject g, string metodo)
		{
			foreach (var c in g.componenti.OfType<MonoBehaviour>().ToList()) if (c.enabled) Chiama(c, metodo);
		}

		static void Riprendi(bool fineDelFrame)
		{
			foreach (var c in coroutine.ToList())
				if (c.Pronta(fineDelFrame) && c.padrone && c.padrone.gameObject.activeInHierarchy) c.Avanza();
			coroutine.RemoveAll(c => c.finita);
		}

		static void Elimina(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject g)
			{
				foreach (var x in g.Gerarchia().ToList())
				{
					if (x == g) x.SetActive(false);
					x.distrutto = true;
					foreach (var c in x.componenti) c.distrutto = true;
					oggetti.Remove(x);
				}
				g.transform.Genitore(null);
			}
			else if (obj is Component c)
			{
				if (c is Behaviour b && b.enabled && b.svegliato && c.gameObject.activeInHierarchy) Chiama(c, "OnDisable");
				if (c is MonoBehaviour m) FermaCoroutine(m);
				c.distrutto = true;
				c.gameObject.componenti.Remove(c);
			}
		}

		internal static void FermaCoroutine(MonoBehaviour m)
		{
			foreach (var c in coroutine.Where(c => c.padrone == (object)m)) c.finita = true;
		}

		// Awake for components not yet awake, then OnEnable, object by object.
		internal static void Risveglia(IEnumerable<GameObject> lista)
		{
			foreach (var g in lista.ToList())
				foreach (var b in g.componenti.OfType<Behaviour>().ToList()) Sveglia(b);
		}

		internal static void Sveglia(Behaviour b)
		{
			if (!b.gameObject.activeInHierarchy || b.distrutto) return;
			if (!b.svegliato) { b.svegliato = true; Chiama(b, "Awake"); }
			if (b.enabled && b.gameObject.activeInHierarchy) Chiama(b, "OnEnable");
		}

		static readonly Dictionary<(Type, string), MethodInfo> metodi = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Metodo(Type tipo, string nome)
		{
			if (metodi.TryGetValue((tipo, nome), out var m)) return m;
			for (var t = tipo; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == nome && x.GetParameters().Length <= 1);
			return metodi[(tipo, nome)] = m;
		}

		/// <summary>Calls a script's method by name, if it has one (a coroutine when it returns IEnumerator).</summary>
		public static void Chiama(Component c, string nome, object argomento = null)
		{
			var m = Metodo(c.GetType(), nome);
			if (m == null) return;
			Invoca(c, m, m.GetParameters().Length == 1 ? new[] { argomento } : null);
		}

		internal static void Invoca(Component c, MethodInfo m, object[] argomenti)
		{
			try
			{
				var r = m.Invoke(c, argomenti);
				if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}
	}

	// The clocks are kept in double, as Unity's are, so that a tiny scaled step still moves them late in a run.
	public static class Time
	{
		internal static double tempo, tempoReale;
		public static float deltaTime { get; private set; }
		public static float time => (float)tempo;
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale = 1;
		public static int frameCount { get; private set; }
		/// <summary>
		/// Unity's fixedDeltaTime is a separate, settable step; here it is just the scaled frame
		/// step and cannot be set.
		/// </summary>
		public static float fixedDeltaTime => deltaTime;

		internal static void Avanza(float passo)
		{
			frameCount++;
			unscaledDeltaTime = passo;
			tempoReale += passo;
			deltaTime = passo * timeScale;
			tempo += deltaTime;
		}

		internal static void Reimposta() { deltaTime = unscaledDeltaTime = 0; tempo = tempoReale = 0; timeScale = 1; frameCount = 0; }
	}

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, Android }

	public enum SystemLanguage { English, Italian }

	public static class Application
	{
		public static RuntimePlatform platform;
		public static SystemLanguage systemLanguage;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		/// <summary>
		/// Only stored; Engine.passo alone sets the frame length.
		/// </summary>
		public static int targetFrameRate;

		internal static void Reimposta()
		{
			platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
				: OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
			// Any UI language other than Italian reports English, where Unity reports the actual
			// system language.
			systemLanguage = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "it"
				? SystemLanguage.Italian : SystemLanguage.English;
			loadedLevel = -1; loadedLevelName = null;
		}

		static Application() => Reimposta();

		public static void LoadLevel(string nome)
		{
			int i = Engine.IndiceLivello(nome);
			if (i < 0) Debug.LogError($"Level '{nome}' is not registered");
			else Engine.RichiediLivello(i);
		}
		public static void LoadLevel(int indice) => Engine.RichiediLivello(indice);

		/// <summary>
		/// Unlike Unity, Quit does not write PlayerPrefs to disk; only Save does. Afterwards
		/// Engine.Frame and Secondi do nothing until Reimposta.
		/// </summary>
		public static void Quit()
		{
			foreach (var c in Engine.Attivi().SelectMany(g => g.componenti).ToList()) Engine.Chiama(c, "OnApplicationQuit");
			Engine.finito = true;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280×720 until the host changes it, unlike Unity, which reports the actual
		/// window.
		/// </summary>
		public static int width = 1280, height = 720;
		public static bool showCursor = true;
		public static int sleepTimeout;
	}

	public static class QualitySettings { public static int vSyncCount; }

	public static class Debug
	{
		public static void Log(object m) => Console.WriteLine(m);
		public static void LogError(object m) { Engine.errori.Add("" + m); Console.Error.WriteLine("ERROR: " + m); }
		public static void LogException(Exception e) => LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		/// <summary>
		/// Empty bodies: nothing is drawn, where Unity shows the line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>
	/// Both attributes drop their arguments; in Unity they only shape the Inspector.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

	/// <summary>PlayerPrefs: ints and strings in memory, read from a file at first use and written by Save.</summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Unlike Unity, which uses a per-platform store such as the Windows registry, values live
		/// in this one text file, one tab-separated key and value a line.
		/// </summary>
		public static string percorso = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "stubs-playerprefs.txt");
		static Dictionary<string, string> valori;

		internal static void Reimposta() => valori = null;

		static Dictionary<string, string> Valori()
		{
			if (valori != null) return valori;
			valori = new Dictionary<string, string>();
			if (System.IO.File.Exists(percorso))
				foreach (var riga in System.IO.File.ReadAllLines(percorso))
				{
					int t = riga.IndexOf('\t');
					if (t > 0) valori[riga.Substring(0, t)] = riga.Substring(t + 1);
				}
			return valori;
		}

		public static void SetInt(string chiave, int valore) => Valori()[chiave] = valore.ToString();
		public static int GetInt(string chiave) => GetInt(chiave, 0);
		public static int GetInt(string chiave, int predefinito) => Valori().TryGetValue(chiave, out var v) && int.TryParse(v, out var n) ? n : predefinito;
		public static void SetString(string chiave, string valore) => Valori()[chiave] = valore;
		public static string GetString(string chiave) => Valori().TryGetValue(chiave, out var v) ? v : "";
		public static bool HasKey(string chiave) => Valori().ContainsKey(chiave);

		public static void Save()
		{
			var cartella = System.IO.Path.GetDirectoryName(percorso);
			if (!string.IsNullOrEmpty(cartella)) System.IO.Directory.CreateDirectory(cartella);
			System.IO.File.WriteAllLines(percorso, Valori().Select(kv => kv.Key + "\t" + kv.Value));
		}
	}
}
