using UnityEngine;

[System.Serializable]
public class InputManagerMio : MonoBehaviour
{
    /*Questo pulsante serve a modificare l'input manager per il salto e lo sparo in due player*/

    public GameObject layout;

    public virtual void Start()
    {
    }//endfunction start

    public virtual void Update()
    {
        // The layout is visible only while cInput is scanning for a new key; the activeSelf checks
        // mean SetActive is called only on a change.
        if (cInput.scanning && layout.activeSelf == false)
        {
            layout.SetActive(true);
        }//endif
        if (!cInput.scanning && layout.activeSelf == true)
        {
            layout.SetActive(false);
        }//endif
    }//enfunction Update

    public virtual void Rimappa(string pulsante) => cInput.ChangeKey(pulsante);

    public virtual void Default() => cInput.ResetInputs();
}//script end
