using UnityEngine;

[System.Serializable]
public class MuoviSmooth : MonoBehaviour
{
	/*Questo script fa ondeggiare piano l'oggetto su e giu' (il mare); Zattera lo spegne mentre alza o abbassa l'acqua.*/

	public float ampiezza = 0.1f;

	public float velocita = 1;

	float yIniziale;

	float gradi;

	/// <summary>
	/// The swing is around the height the object has when enabled, so it follows each raise or drop.
	/// </summary>
	public virtual void OnEnable()
	{
		yIniziale = transform.localPosition.y;
		gradi = 0;
	}

	public virtual void Update()
	{
		gradi += Time.deltaTime * velocita;
		Vector3 posizione = transform.localPosition;
		posizione.y = yIniziale + Mathf.Sin(gradi) * ampiezza;
		transform.localPosition = posizione;
	}
}
