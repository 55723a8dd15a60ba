using UnityEngine;

[System.Serializable]
public class MunizioneTutorial : MonoBehaviour
{
    /*Questo script muove il proiettile del tutorial e riporta il player al punto di rinascita quando viene colpito.*/

    public float velocita;

    public Transform posizioneRinascita;

    public GameObject particle;

    public virtual void Start()
    {
    }//endfunction Start

    public virtual void Update() => transform.Translate(Vector3.forward * Time.deltaTime * velocita);//endfunction Update

    public virtual void OnTriggerEnter(Collider other)
    {
        // Any trigger sends the shot back to its parent's position to fly again; only Player1 is
        // also returned to posizioneRinascita.
        transform.position = transform.parent.position;
        if (other.gameObject.tag == "Player1")
        {
            other.gameObject.transform.position = posizioneRinascita.position;
        }//endif
    }

}//script end
