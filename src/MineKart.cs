/*
 * Kart that drives along its own forward axis. Each physics step sets its velocity and keeps only
 * the local forward part, and each Update pins its local x to the starting value. Trigger tags
 * drive the rest: "Gira" tilts it 90 degrees, "FinePercorso" sends it back to inizio, and Player1
 * or Player is launched away.
 */
using UnityEngine;

[System.Serializable]
public class MineKart : MonoBehaviour
{
    /*Questo script serve per far girare il cilindro*/

    public float velocita;

    public GameObject inizio;

    public float potenza;

    float xIniziale;

    public virtual void Start() => xIniziale = transform.localPosition.x;

    public virtual void FixedUpdate()
    {
        rigidbody.velocity = transform.forward * velocita;
        // Velocity is converted to local space so that zeroing x and y leaves only the local z
        // (forward) component.
        Vector3 tempVelocity = transform.InverseTransformDirection(rigidbody.velocity);
        tempVelocity.x = 0;
        tempVelocity.y = 0;
        rigidbody.velocity = transform.TransformDirection(tempVelocity);
    }//endfunction FixedUpdate
    public virtual void Update()
    {
        Vector3 posizione = transform.localPosition;
        // Restores the starting local x every frame, so a sideways push from a collision does not
        // build up.
        posizione.x = xIniziale;
        transform.localPosition = posizione;
    }

    /// <summary>
    /// iTween turns the kart over 1 second to 90 degrees more around x, using the current Euler
    /// angles.
    /// </summary>
    public virtual void Gira() => iTween.RotateTo(gameObject, new Vector3(transform.eulerAngles.x + 90, transform.eulerAngles.y, transform.eulerAngles.z), 1);

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Gira")
        {
            Gira();
        }//endif
        if (other.gameObject.tag == "FinePercorso")
        {
            // Teleports to inizio with local Euler angles (270, 0, 0).
            Rinasci(inizio.transform.position, new Vector3(270, 0, 0));
        }//endif
        if ((other.gameObject.tag == "Player1"))
        {
            Esplodi(other.gameObject);
        }//endif
        if (other.gameObject.tag == "Player")
        {
            Esplodi(other.gameObject);
        }//endif
    }//endfunction OnTriggerEnter

    public virtual void Rinasci(Vector3 posizione, Vector3 angolo)
    {
        transform.position = posizione;
        transform.localEulerAngles = angolo;
    }

    /*Questa è la parte che applica la fisica all'impatto*/
    public virtual void Esplodi(GameObject other)
    {
        // The fixed 0.2 lift is added before normalizing. A horizontal offset of (1, 0) gives a
        // direction of about (0.98, 0.196, 0), which is then scaled by potenza.
        Vector3 direzione = new Vector3(other.transform.position.x - transform.position.x, 0.2f, other.transform.position.z - transform.position.z).normalized;
        other.rigidbody.velocity = direzione * potenza;
    }

}//script end
