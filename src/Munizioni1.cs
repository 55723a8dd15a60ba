/*
 * Volley projectile. It moves forward by itself and homes onto attractors: the opposing player
 * first, then every object tagged "Attira". Update advances a life timer up to tempoVita, picks
 * the last in-range attractor among the first six, and turns toward it on the horizontal plane.
 * Any trigger contact pushes the other rigidbody and disables the projectile. Disabling moves the
 * splash effect to the projectile and plays it, and re-enabling clears the target and timer.
 */
using UnityEngine;
using System.Linq; //APPEND array

[System.Serializable]
public class Munizioni1 : MonoBehaviour
{
    /*Questo oggetto è la raffica,va anche conteggiato per ogni player,in quanto potrebbero essercene di diversi e moltiplicare il potere.E' caratterizzato da una traiettoria diversa*/

    float _trailTimer = 0.1f;

    public float velocita;

    public float angle;

    public float angleTreshold;

    public float distanza;

    public int owner;

    public GameObject bersaglio;

    public float distanzaTreshold;

    public float damping;

    float timerVita;

    public float tempoVita;

    public GameObject[] attiratori;

    public float[] distanze;

    public GameObject splashMunizione;

    public GameObject ombra;

    float distToGround;

    public virtual void Start()
    {
        // Slot 0 is the opponent. It stays null when owner is not 0 or 1 or when no opponent is
        // found, and Update skips null slots.
        attiratori = new GameObject[1];
        var oggettiAttira = GameObject.FindGameObjectsWithTag("Attira");
        {
            // Owner 0 with a Player2 present takes the else branch. Owner 1 needs Player1 to
            // exist.
            if (!((owner == 0) && GameObject.FindGameObjectWithTag("Player2")))
            {
                if ((owner == 1) && GameObject.FindGameObjectWithTag("Player1"))
                {
                    attiratori[0] = GameObject.FindGameObjectWithTag("Player1");
                }//endif
            }
            else
            {
                attiratori[0] = GameObject.FindGameObjectWithTag("Player2");
            }//endif
        }
        // All "Attira" objects are appended after the opponent. distanze is allocated to the same
        // length so the two arrays share indices.
        attiratori = attiratori.Concat(oggettiAttira).ToArray();
        distanze = new float[attiratori.Length];

    }//endfunction Start

    public virtual void Update()
    {
        // This timer counts up from 0, set in OnEnable, until it passes tempoVita.
        timerVita += Time.deltaTime;
        if (timerVita > tempoVita)
        {
            gameObject.SetActive(false);
        }//endif
        // Only the first six attractors are measured, each guarded against a short array and a
        // null or destroyed entry.
        if ((attiratori.Length >= 1) && attiratori[0])
        {
            distanze[0] = Vector3.Distance(attiratori[0].transform.position, transform.position);
        }//endif
        if ((attiratori.Length >= 2) && attiratori[1])
        {
            distanze[1] = Vector3.Distance(attiratori[1].transform.position, transform.position);
        }//endif
        if ((attiratori.Length >= 3) && attiratori[2])
        {
            distanze[2] = Vector3.Distance(attiratori[2].transform.position, transform.position);
        }//endif
        if ((attiratori.Length >= 4) && attiratori[3])
        {
            distanze[3] = Vector3.Distance(attiratori[3].transform.position, transform.position);
        }//endif
        if ((attiratori.Length >= 5) && attiratori[4])
        {
            distanze[4] = Vector3.Distance(attiratori[4].transform.position, transform.position);
        }//endif
        if ((attiratori.Length >= 6) && attiratori[5])
        {
            distanze[5] = Vector3.Distance(attiratori[5].transform.position, transform.position);
        }//endif
        // Later indices overwrite earlier ones, so the highest-index attractor in range wins. An
        // out-of-range target is not cleared here, only in OnEnable.
        if (((attiratori.Length >= 1) && attiratori[0]) && distanze[0] < distanzaTreshold)
        {
            bersaglio = attiratori[0];
        }//endif
        if (((attiratori.Length >= 2) && attiratori[1]) && distanze[1] < distanzaTreshold)
        {
            bersaglio = attiratori[1];
        }//endif
        if (((attiratori.Length >= 3) && attiratori[2]) && distanze[2] < distanzaTreshold)
        {
            bersaglio = attiratori[2];
        }//endif
        if (((attiratori.Length >= 4) && attiratori[3]) && distanze[3] < distanzaTreshold)
        {
            bersaglio = attiratori[3];
        }//endif
        if (((attiratori.Length >= 5) && attiratori[4]) && distanze[4] < distanzaTreshold)
        {
            bersaglio = attiratori[4];
        }//endif
        if (((attiratori.Length >= 6) && attiratori[5]) && distanze[5] < distanzaTreshold)
        {
            bersaglio = attiratori[5];
        }//endif
        // The projectile moves velocita units per second along forward before steering, so this
        // frame's turn changes the next frame's step.
        transform.localPosition = transform.localPosition + transform.forward * Time.deltaTime * velocita;
        if (bersaglio)
        {
            // The target's height is replaced with the projectile's own, which keeps the distance,
            // the angle and the turn on the horizontal plane.
            distanza = Vector3.Distance(new Vector3(bersaglio.transform.position.x, transform.position.y, bersaglio.transform.position.z), transform.position);
            angle = Vector3.Angle(transform.forward, (new Vector3(bersaglio.transform.position.x, transform.position.y, bersaglio.transform.position.z) - transform.position).normalized);
            if (distanza < distanzaTreshold && angle < angleTreshold)
            {
                Quaternion donde = Quaternion.LookRotation(new Vector3(bersaglio.transform.position.x, transform.position.y, bersaglio.transform.position.z) - transform.position);
                // damping * deltaTime is the fraction of the remaining turn covered this frame.
                // With damping 3 at 50 fps, that is 6% per frame.
                transform.rotation = Quaternion.Slerp(transform.rotation, donde, damping * Time.deltaTime);
            }//endif
        }//endif
    }//endfunction Update
    /*Questa è la parte che applica la fisica all'impatto*/
    public virtual void OnTriggerEnter(Collider other)
    {
        // The 300-unit force along the flight direction is applied to any rigidbody hit, including
        // players.
        if (other.gameObject.rigidbody != null)
        {
            other.gameObject.rigidbody.AddForce(transform.forward * 300);
        }//endif
        // Every trigger contact ends the projectile, and OnDisable then shows the splash.
        gameObject.SetActive(false);
    }//endfunction OnTriggerEnter

    public virtual void Attiva()
    {
    }

    public virtual void OnEnable()
    {
        // Clearing the target and the timer lets a re-enabled projectile start a fresh flight
        // instead of homing on the old target.
        bersaglio = null;
        timerVita = 0;
        Attiva();
    }

    public virtual void OnDisable()
    {
        // splashMunizione is a separate object. It is moved to the projectile's last position,
        // activated and its particles played.
        splashMunizione.transform.position = transform.position;
        splashMunizione.SetActive(true);
        splashMunizione.particleSystem.Play();
    }

    public virtual void ResetTrails()
    {
        TrailRenderer scia = (TrailRenderer)gameObject.GetComponent(typeof(TrailRenderer));
        // Writes a negative time to the TrailRenderer on this object.
        scia.time = -1;
    }

}//script end
