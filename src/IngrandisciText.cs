/*
 * Makes the text object pulse in size: Start stores the starting local scale, and each frame every
 * axis is set to that scale plus |sin(gradi)| times x, y or z, with gradi rising by velocita
 * degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class IngrandisciText : MonoBehaviour
{
    /*Questo script serve per far ingrandire e rimpicciolire il testo.*/

    public float x;

    public float y;

    public float z;

    public float velocita;

    public float gradi;

    public Vector3 iniz;

    public virtual void Start() => iniz = transform.localScale;

    public virtual void Update()
    {

        // The wrap check runs before the increment, so gradi can pass 360 by one frame's step
        // before it is reset to 0. Since sin is near zero at both 360 and 0, the size barely
        // jumps.
        if (gradi >= 360)
        {
            gradi = 0;
        }//endif
        gradi += Time.deltaTime * velocita;
        Vector3 scala = transform.localScale;
        scala.x = iniz.x + Mathf.Abs(Mathf.Sin(gradi * (Mathf.PI / 180))) * x;
        transform.localScale = scala;
        scala = transform.localScale;
        scala.y = iniz.y + Mathf.Abs(Mathf.Sin(gradi * (Mathf.PI / 180))) * y;
        transform.localScale = scala;
        scala = transform.localScale;
        scala.z = iniz.z + Mathf.Abs(Mathf.Sin(gradi * (Mathf.PI / 180))) * z;
        transform.localScale = scala;



    }//end function Update
}//script end
