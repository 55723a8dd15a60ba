/*
 * Makes the object pulse in size: Start stores the starting local scale in iniz, then each Update
 * advances the angle gradi by velocita degrees per second and sets every axis to its starting
 * value plus |sin(gradi)| times x, y or z.
 */
using UnityEngine;

[System.Serializable]
public class Ingrandisci : MonoBehaviour
{
	/*Questo script serve per far ingrandire e rimpicciolire il personaggio.*/
	public float x;
	public float y;
	public float z;
	public float velocita;
	public float gradi;
	public Vector3 iniz;

    public virtual void Start() => iniz = transform.localScale;

    public virtual void Update()
	{
		
		if(gradi >= 360)
		{
			gradi = 0;
		}//endif
		gradi += Time.deltaTime*velocita;
		Vector3 scala = transform.localScale;
		// With gradi 90, x 0.5 and iniz.x 1, scala.x becomes 1.5. The absolute value gives two
		// pulses for each 360 degrees.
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
