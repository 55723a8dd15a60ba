using UnityEngine;
using UnityEngine.UI; //TEXT

[System.Serializable]
public class InputAssegnato : MonoBehaviour
{
    /*Questo script serve per aggiornare il pulsante che fa il salto e lo sparo su due player contemporanei.*/

    public string pulsante;

    public virtual void Start()
    {
    }//endfunction start

    /// <summary>
    /// Refreshed every frame so the label follows any rebinding of the action named in pulsante.
    /// </summary>
    public virtual void Update() => Riscrivi(pulsante);//endfunction Update

    public virtual void Riscrivi(string pul) => ((Text)gameObject.GetComponent(typeof(Text))).text = cInput.GetText(pul);
}//script end
