// Engine stand-in (not Unity): plain axis-aligned box physics, enough for the scripts' triggers,
// collisions, pushes and raycasts. Not a physics engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		internal virtual Vector3 Estensione => Vector3.one * 0.5f;

		public Bounds bounds
		{
			get
			{
				var s = transform.lossyScale;
				var e = Estensione;
				// Extents are scaled but never rotated, so a rotated collider keeps an unrotated
				// box. Unity's bounds enclose the rotated shape.
				return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(e.x * s.x), Math.Abs(e.y * s.y), Math.Abs(e.z * s.z)) * 2);
			}
		}

		public Rigidbody attachedRigidbody
		{
			get { for (var t = transform; t != null; t = t.parent) { var r = t.gameObject.rigidbody; if (r) return r; } return null; }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Estensione => size * 0.5f;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		/// <summary>
		/// This stub treats the sphere as its bounding cube, both for contacts and raycasts. Unity
		/// uses a true sphere.
		/// </summary>
		internal override Vector3 Estensione => Vector3.one * radius;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool isKinematic;
		public bool useGravity = true;
		public void AddForce(Vector3 forza) { if (!isKinematic) velocity += forza / mass * Time.fixedDeltaTime; }
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider ? collider.transform : null;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = ~(1 << 2);
		static HashSet<(Collider, Collider)> contatti = new HashSet<(Collider, Collider)>();

		static HashSet<(int, int)> ignorati = new HashSet<(int, int)>();

		internal static void Reimposta() { contatti.Clear(); ignorati.Clear(); }

		/// <summary>The project's layer collision matrix: these two layers neither touch nor trigger.</summary>
		public static void IgnoreLayerCollision(int a, int b)
		{
			ignorati.Add((a, b)); ignorati.Add((b, a));
		}

		static List<Collider> Attivi() => Engine.Attivi().SelectMany(g => g.componenti.OfType<Collider>()).Where(c => c.enabled && !c.distrutto).ToList();

		internal static void Passo(float dt)
		{
			var corpi = Engine.Attivi().Select(g => g.rigidbody).Where(r => r && !r.isKinematic).ToList();
			foreach (var r in corpi)
			{
				if (r.useGravity) r.velocity += gravity * dt;
				r.transform.position += r.velocity * dt;
			}
			var lista = Attivi();
			var ora = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < lista.Count; i++)
				for (int j = i + 1; j < lista.Count; j++)
				{
					Collider a = lista[i], b = lista[j];
					if (a.gameObject == b.gameObject || ignorati.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
					var ra = a.attachedRigidbody; var rb = b.attachedRigidbody;
					if (ra != null && ra == rb) continue;
					if (!a.bounds.Intersects(b.bounds)) continue;
					// As Unity: a trigger meets another collider only when one of the two has a Rigidbody.
					if ((a.isTrigger || b.isTrigger) && !ra && !rb) continue;
					ora.Add((a, b));
					bool nuovo = !contatti.Contains((a, b));
					if (a.isTrigger || b.isTrigger)
					{
						Invia(a, b, nuovo ? "OnTriggerEnter" : "OnTriggerStay", b);
						Invia(b, a, nuovo ? "OnTriggerEnter" : "OnTriggerStay", a);
						continue;
					}
					bool muoveA = ra && !ra.isKinematic, muoveB = rb && !rb.isKinematic;
					if (!muoveA && !muoveB) continue;
					var normale = Separa(muoveA ? a : b, muoveA ? b : a, muoveA ? ra : rb);
					// This stub sends only OnCollisionEnter. Unity also sends OnCollisionStay
					// while touching and OnCollisionExit on separation.
					if (nuovo)
					{
						Invia(a, b, "OnCollisionEnter", Urto(b, muoveA ? normale : -normale));
						Invia(b, a, "OnCollisionEnter", Urto(a, muoveA ? -normale : normale));
					}
				}
			foreach (var (a, b) in contatti.Where(p => !ora.Contains(p)).ToList())
				if ((a.isTrigger || b.isTrigger) && a && b)
				{
					Invia(a, b, "OnTriggerExit", b);
					Invia(b, a, "OnTriggerExit", a);
				}
			contatti = ora;
		}

		/// <summary>
		/// The single contact point is the other collider's bounds centre. Unity reports the points
		/// where the surfaces actually touch.
		/// </summary>
		static Collision Urto(Collider altro, Vector3 normale) =>
			new Collision { gameObject = altro.gameObject, contacts = new[] { new ContactPoint { point = altro.bounds.center, normal = normale } } };

		// The message goes to the collider's object and to its rigidbody's object, as in Unity.
		static void Invia(Collider c, Collider altro, string metodo, object argomento)
		{
			if (!c || !altro) return;
			var destinatari = new List<GameObject> { c.gameObject };
			var r = c.attachedRigidbody;
			if (r && r.gameObject != c.gameObject) destinatari.Add(r.gameObject);
			// This stub skips disabled behaviours. Unity sends trigger and collision messages to
			// disabled MonoBehaviours too.
			foreach (var g in destinatari)
				foreach (var comp in g.componenti.ToList())
					if (!(comp is Behaviour b) || b.enabled) Engine.Chiama(comp, metodo, argomento);
		}

		// Pushes the moving collider out along the shallowest axis and stops its velocity into the surface;
		// gives the surface normal that points at the moving one.
		static Vector3 Separa(Collider mobile, Collider fermo, Rigidbody corpo)
		{
			Bounds a = mobile.bounds, b = fermo.bounds;
			float[] pen = { Math.Min(a.max.x - b.min.x, b.max.x - a.min.x), Math.Min(a.max.y - b.min.y, b.max.y - a.min.y), Math.Min(a.max.z - b.min.z, b.max.z - a.min.z) };
			int asse = pen[0] <= pen[1] && pen[0] <= pen[2] ? 0 : pen[1] <= pen[2] ? 1 : 2;
			float verso = (asse == 0 ? a.center.x - b.center.x : asse == 1 ? a.center.y - b.center.y : a.center.z - b.center.z) >= 0 ? 1 : -1;
			var n = new Vector3(asse == 0 ? verso : 0, asse == 1 ? verso : 0, asse == 2 ? verso : 0);
			corpo.transform.position += n * pen[asse];
			float dentro = Vector3.Dot(corpo.velocity, n);
			if (dentro < 0) corpo.velocity -= n * dentro;
			return n;
		}

		public static bool Raycast(Vector3 origine, Vector3 direzione, float distanza) => Lancia(new Ray(origine, direzione), distanza, DefaultRaycastLayers, out _);
		public static bool Raycast(Vector3 origine, Vector3 direzione, out RaycastHit hit, float distanza) => Lancia(new Ray(origine, direzione), distanza, DefaultRaycastLayers, out hit);
		public static bool Raycast(Vector3 origine, Vector3 direzione, out RaycastHit hit, float distanza, int maschera) => Lancia(new Ray(origine, direzione), distanza, maschera, out hit);
		public static bool Raycast(Ray raggio, out RaycastHit hit) => Lancia(raggio, float.PositiveInfinity, DefaultRaycastLayers, out hit);

		// The nearest non-trigger box on the mask that the ray enters within the distance; boxes holding
		// the origin are passed over.
		static bool Lancia(Ray raggio, float distanza, int maschera, out RaycastHit hit)
		{
			hit = default;
			float migliore = float.PositiveInfinity;
			foreach (var c in Attivi())
			{
				// This stub always skips triggers. By default Unity's raycasts hit triggers as
				// well.
				if (c.isTrigger || (maschera & (1 << c.gameObject.layer)) == 0) continue;
				var b = c.bounds;
				if (b.Contains(raggio.origin)) continue;
				if (!Entra(raggio, b, out float t, out Vector3 n) || t > distanza || t >= migliore) continue;
				migliore = t;
				hit = new RaycastHit { point = raggio.origin + raggio.direction * t, normal = n, distance = t, collider = c };
			}
			return hit.collider != null;
		}

		static bool Entra(Ray r, Bounds b, out float tEntrata, out Vector3 normale)
		{
			tEntrata = 0; normale = Vector3.zero;
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
			float[] mn = { b.min.x, b.min.y, b.min.z }, mx = { b.max.x, b.max.y, b.max.z };
			int asse = -1; float segno = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < mn[i] || o[i] > mx[i]) return false; continue; }
				float t1 = (mn[i] - o[i]) / d[i], t2 = (mx[i] - o[i]) / d[i];
				float s = -Math.Sign(d[i]);
				if (t1 > t2) (t1, t2) = (t2, t1);
				if (t1 > tMin) { tMin = t1; asse = i; segno = s; }
				tMax = Math.Min(tMax, t2);
			}
			if (tMin > tMax || tMin < 0 || asse < 0) return false;
			tEntrata = tMin;
			normale = new Vector3(asse == 0 ? segno : 0, asse == 1 ? segno : 0, asse == 2 ? segno : 0);
			return true;
		}
	}
}
