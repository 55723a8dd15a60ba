/*
 * Mine. When the mine is enabled, it shows its arming indicator and stays inert for 3 seconds.
 * After that, any Player1 or Player2 that is inside the trigger gets the EsplodiMina message and
 * is launched away from the mine.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Mina : MonoBehaviour
{
    /*Questo script serve per scatenare l'esplosione della mina.*/

    public int owner;

    public float potenza;

    public float potenzaAlto;

    public GameObject oggettoMina;

    public GameObject esplosione;

    public bool attiva;

    public AttivaDisattivaInsieme scriptAccensione;

    public virtual void OnTriggerStay(Collider other)
    {
        if (attiva)
        {
            if (((other.gameObject.tag == "Player1") || (other.gameObject.tag == "Player2")))
            {
                other.gameObject.SendMessage("EsplodiMina");
                Esplodi(other.gameObject);
            }//endif
        }//endif
    }//endfunction OnTriggerStay

    public virtual void Esplodi(GameObject other)
    {
        audio.Play();
        esplosione.SetActive(true);
        esplosione.particleSystem.Play();
        // The y component is fixed to potenzaAlto before normalizing. For example, a horizontal
        // offset of (3, 4) with potenzaAlto 0 gives (0.6, 0, 0.8), which is then scaled by
        // potenza.
        Vector3 direzione = new Vector3(other.transform.position.x - transform.position.x, potenzaAlto, other.transform.position.z - transform.position.z).normalized;
        other.rigidbody.velocity = direzione * potenza;
        oggettoMina.gameObject.SetActive(false);
    }//endfunction Esplodi




    public virtual void OnEnable()
    {
        scriptAccensione.gameObject.SetActive(true);
        // The coroutine runs on every enable, so a re-enabled mine arms itself again.
        StartCoroutine(Attiva());       
    }//endfunction OnEnable

    public virtual IEnumerator Attiva()
    {
        // Requires oggetti to have at least two entries. Index 1 is shown while the mine is
        // arming, and index 0 is hidden.
        scriptAccensione.oggetti[1].renderer.enabled = true;
        scriptAccensione.oggetti[0].renderer.enabled = false;
        scriptAccensione.attivo = false;
        attiva = false;
        // While attiva is false, OnTriggerStay ignores players standing on the mine.
        yield return new WaitForSeconds(3);
        attiva = true;
        scriptAccensione.attivo = true;
    }//endfunction Attiva (coroutine)
}//script end
