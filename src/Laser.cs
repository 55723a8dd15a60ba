/*
 * Homing laser projectile. Start builds the list of attractors: the opposing player first, then
 * every object tagged "Attira". Each Update counts down the life timer, picks a target among the
 * first six attractors within distanzaTreshold and turns toward it on the horizontal plane.
 * LateUpdate clears any pitch. On a collision the laser pushes rigidbodies and damages the
 * opposing player, or otherwise bounces. Disabling the object places and shows the explosion, and
 * re-enabling it restarts the life timer.
 */
using UnityEngine;
using System.Linq; //APPEND array

[System.Serializable]
public class Laser : MonoBehaviour
{
    /*Questo oggetto è il laser,va anche conteggiato per ogni player,in quanto potrebbero essercene di diversi*/

    public float angle;

    public float angleTreshold;

    public float distanza;

    public int owner;

    public GameObject bersaglio;

    public float distanzaTreshold;

    public float damping;

    public GameObject[] attiratori;

    public float[] distanze;

    public float vita;

    public GameObject esplosioneLaser;

    float timerVita;

    public virtual void Start()
    {
        // Slot 0 holds the opposing player. It stays null when owner is neither 0 nor 1 or when
        // that player is not found, and Update skips null entries.
        attiratori = new GameObject[1];
        var oggettiAttira = GameObject.FindGameObjectsWithTag("Attira");
        {
            // With the negation, owner 0 with a Player2 present takes the else branch. Every other
            // case falls through to the owner 1 test.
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
        // The "Attira" objects are appended after slot 0, so two such objects give an array of
        // length 3. distanze is sized to match and is indexed in parallel with it.
        attiratori = attiratori.Concat(oggettiAttira).ToArray();
        distanze = new float[attiratori.Length];

    }//endfunction Start

    public virtual void Update()
    {
        // timerVita counts down from vita, which OnEnable sets.
        timerVita -= Time.deltaTime;
        if ((timerVita <= 0))
        {
            gameObject.SetActive(false);
        }//endif
        // Only indices 0 to 5 are measured. Each check guards both the length and a destroyed or
        // null entry.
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
        // Each later entry overrides the one before it, so the highest-index attractor in range
        // becomes the target, not the nearest one. If none is in range, bersaglio keeps its
        // previous value.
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
        if (bersaglio)
        {
            // The target's y is replaced with the laser's own height, so distance and angle are
            // measured on the horizontal plane and the turn stays level.
            distanza = Vector3.Distance(new Vector3(bersaglio.transform.position.x, transform.position.y, bersaglio.transform.position.z), transform.position);
            angle = Vector3.Angle(transform.forward, (new Vector3(bersaglio.transform.position.x, transform.position.y, bersaglio.transform.position.z) - transform.position).normalized);
            if (distanza < distanzaTreshold && angle < angleTreshold)
            {
                Quaternion donde = Quaternion.LookRotation(new Vector3(bersaglio.transform.position.x, transform.position.y, bersaglio.transform.position.z) - transform.position);
                // damping * deltaTime is the fraction of the remaining turn covered this frame.
                // With damping 5 at 60 fps, that is about 8% per frame, giving an eased turn.
                transform.rotation = Quaternion.Slerp(transform.rotation, donde, damping * Time.deltaTime);
            }//endif
        }//endif
    }//endfunction Update

    public virtual void LateUpdate()
    {
        // Runs after Update and the collision handling, so a reflection off a sloped surface or
        // the homing turn can never leave the laser pitched up or down.
        if (transform.localEulerAngles.x != 0)
        {
            Vector3 angoli = transform.localEulerAngles;
            angoli.x = 0;
            transform.localEulerAngles = angoli;
        }//endif
    }

    public virtual void Bounce()
    {
    }

    /*Questa è la parte che applica la fisica all'impatto*/
    public virtual void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.rigidbody != null)
        {
            other.gameObject.rigidbody.AddForce(transform.forward * 300);
        }//endif
        // A hit on the opposing player sends DannoLaser and disables the laser, which triggers
        // OnDisable and the explosion. The reflection below still runs in the same call.
        if (((owner == 0) && (other.gameObject.tag == "Player2")))
        {
            other.gameObject.SendMessage("DannoLaser");
            gameObject.SetActive(false);
        }//endif
        if (((owner == 1) && (other.gameObject.tag == "Player1")))
        {
            other.gameObject.SendMessage("DannoLaser");
            gameObject.SetActive(false);
        }//endif
        // Any contact that reaches this line mirrors forward about the first contact's normal, so
        // the laser bounces off walls.
        transform.forward = Vector3.Reflect(transform.forward, other.contacts[0].normal);
    }

    public virtual void OnEnable() => timerVita = vita;

    public virtual void OnDisable()
    {
        // esplosioneLaser is a separate object. It is moved to the laser's last position and then
        // activated.
        esplosioneLaser.transform.position = transform.position;
        esplosioneLaser.SetActive(true);
    }

}//script end
