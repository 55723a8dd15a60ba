using UnityEngine;

[System.Serializable]
public class MuoviSmooth : MonoBehaviour
{
	/*Questo script fa ondeggiare piano l'oggetto su e giu' (il mare); Zattera lo spegne mentre alza o abbassa l'acqua.*/

	public float ampiezza = 0.1f;

	public float velocita = 1;

	/// <summary>
	/// Adds only this frame's change of the sine, so the sway follows the object wherever a raise or a
	/// drop leaves it.
	/// </summary>
	public virtual void Update()
	{
		Vector3 posizione = transform.localPosition;
		posizione.y += (Mathf.Sin(Time.time * velocita) - Mathf.Sin((Time.time - Time.deltaTime) * velocita)) * ampiezza;
		transform.localPosition = posizione;
	}
}
