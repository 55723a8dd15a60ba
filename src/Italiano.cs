/*
 * Two components that set their text at startup from the system language. Italian selects italiano
 * and applies resize as the font size when nonzero. Any other language selects inglese and keeps
 * the existing font size. LocalizedTextMesh writes to a TextMesh and LocalizedUIText to a UI Text
 * on the same object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


[Serializable]
public class LocalizedTextMesh : MonoBehaviour
{
	public string inglese;
	public string italiano;
	public int resize;
	
	public virtual void Start ()
	{
		string lingua = Application.systemLanguage.ToString();
		if(lingua == "Italian"){
			((TextMesh) this.gameObject.GetComponent(typeof(TextMesh))).text = italiano;
			
			if(resize != 0)
				((TextMesh) this.gameObject.GetComponent(typeof(TextMesh))).fontSize = resize;
		}else{
			((TextMesh) this.gameObject.GetComponent(typeof(TextMesh))).text = inglese;
		}
	}
}

[Serializable]
public class LocalizedUIText : MonoBehaviour
{
	public string inglese;
	public string italiano;
	public int resize;
	
	public virtual void Start ()
	{
		string lingua = Application.systemLanguage.ToString();
		if(lingua == "Italian"){
			((Text) this.gameObject.GetComponent(typeof(Text))).text = italiano;
			
			if(resize != 0)
				((Text) this.gameObject.GetComponent(typeof(Text))).fontSize = resize;
		}else{
			((Text) this.gameObject.GetComponent(typeof(Text))).text = inglese;
		}
	}
}
