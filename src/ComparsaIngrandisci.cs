/*
 * On each activation, sets the chosen axes (x, y or both) to zero scale and grows them back to 1
 * over tempo seconds with iTween. The tween ignores time scale, so it still runs when the game is
 * paused. With neither flag set, nothing happens.
 */
using System;
using UnityEngine;


[Serializable]
public class ComparsaIngrandisci : MonoBehaviour
{
	public bool x;
	public bool y;
	public float tempo;
	
	public virtual void OnEnable ()
	{
		if(this.y){
			Vector3 scala = this.transform.localScale;
			scala.y = 0;
			this.transform.localScale = scala;
		}
		if(this.x){
			Vector3 scala = this.transform.localScale;
			scala.x = 0;
			this.transform.localScale = scala;
		}
		if(this.y && !this.x){
			iTween.ScaleTo(this.gameObject,iTween.Hash("y",1,"time",this.tempo,"ignoreTimeScale",true));
		}
		if(this.x && !this.y){
			iTween.ScaleTo(this.gameObject,iTween.Hash("x",1,"time",this.tempo,"ignoreTimeScale",true));
		}
		if(this.y && this.x){
			iTween.ScaleTo(this.gameObject,iTween.Hash("x",1,"y",1,"time",this.tempo,"ignoreTimeScale",true));
		}
	}
}
