using UnityEngine;

[System.Serializable]
public class MiniShuriken : MonoBehaviour
{
    /*Questo script serve per far muovere il mini shuriken nella direzione indicata.*/

    public float velocita;

    public Vector3 direzione;

    public virtual void Start()
    {
    }//endfunction Start

    /// <summary>
    /// Moves in world space; direzione is not normalized, so its length multiplies velocita.
    /// </summary>
    public virtual void Update() => transform.position = transform.position + (direzione * velocita) * Time.deltaTime;

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "SpaccaShuriken")
        {
            gameObject.SetActive(false);
        }//endif
    }
}//script end
