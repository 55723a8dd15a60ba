using UnityEngine;

[System.Serializable]
public class IngrandisciUI : MonoBehaviour
{
    /*Questo script serve per far ingrandire e rimpicciolire l'elemento della UI.*/



    RectTransform oggetto;

    Vector2 iniz;

    public float velocita;

    public float x;

    public float y;

    public float gradi;

    public virtual void Start()
    {
        // Pulses sizeDelta rather than scale, so the rect itself grows; iniz is the size it had at
        // start.
        oggetto = (RectTransform)GetComponent(typeof(RectTransform));
        iniz = oggetto.sizeDelta;
    }//endfunction start

    public virtual void Update()
    {
        if (gradi >= 360)
        {
            gradi = 0;
        }//endif
        gradi += Time.deltaTime * velocita;
        Vector2 dimensione = oggetto.sizeDelta;
        // With x 20 the width goes from iniz.x up to iniz.x + 20 at gradi 90, and back by gradi
        // 180.
        dimensione.x = iniz.x + Mathf.Abs(Mathf.Sin(gradi * (Mathf.PI / 180))) * x;
        oggetto.sizeDelta = dimensione;
        dimensione = oggetto.sizeDelta;
        dimensione.y = iniz.y + Mathf.Abs(Mathf.Sin(gradi * (Mathf.PI / 180))) * y;
        oggetto.sizeDelta = dimensione;

    }//end function Update
}//script end
