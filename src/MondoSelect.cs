/*
 * Keeps one arena from mondi active. It reads the index from the tagged Controller's
 * mondoTournament or mondoFreePlay, chosen by freePlay, and switches arenas whenever that index
 * changes. If no Controller exists, the script disables itself.
 */
using UnityEngine;

[System.Serializable]
public class MondoSelect : MonoBehaviour
{
    /*Questo script serve per attivare uno qualsiasi dei mondi disponibili per il torneo.*/

    Controller controller;

    public GameObject[] mondi;

    public bool freePlay;

    public bool iniziaRandom;

    /// <summary>
    /// mondo is the last index applied and starts at 0. If the controller's index is nonzero, the
    /// first Update runs CambiaArena again and then records the index.
    /// </summary>
    int mondo;
    public virtual void Start()
    {
        if (GameObject.FindGameObjectWithTag("Controller"))
        {
            controller = (Controller)GameObject.FindGameObjectWithTag("Controller").GetComponent(typeof(Controller));
        }
        else
        {
            // Without a Controller, Update would dereference null, so the component turns itself
            // off.
            enabled = false;
            return;
        }//endif
        if (iniziaRandom)
        {
            // The integer Random.Range excludes its maximum, so the result is 0 to mondi.Length -
            // 1. It writes mondoFreePlay even when freePlay is false.
            controller.mondoFreePlay = Random.Range(0, mondi.Length);
        }//endif
        CambiaArena();
    }//endfunction Start

    public virtual void Update()
    {
        if (!freePlay)
        {
            if (mondo != controller.mondoTournament)
            {
                CambiaArena();
                mondo = controller.mondoTournament;
            }//endif
        }
        else if (mondo != controller.mondoFreePlay)
        {
            CambiaArena();
            mondo = controller.mondoFreePlay;
        }//endif
    }//endfunction Update

    public virtual void CambiaArena()
    {
        DisattivaArene();
        if (!freePlay)
        {
            // The controller's index must lie inside mondi.
            mondi[controller.mondoTournament].SetActive(true);
        }
        else
        {
            mondi[controller.mondoFreePlay].SetActive(true);
        }//endif
    }//endfunction CambiaArena

    public virtual void DisattivaArene()
    {
        int i;
        i = 0;
        while (i < mondi.Length)
        {
            // Null slots are skipped. Only arenas that are currently active are turned off.
            if (mondi[i] && mondi[i].activeSelf)
            {
                mondi[i].SetActive(false);
            }//endif
            i++;
        }//endwhile
    }//endfunction DisattivaArene

}//script end
