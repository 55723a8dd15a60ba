// Engine stand-in (not Unity): the UI components the scripts read and write (UnityEngine.UI).
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		float riempimento = 1;
		public float fillAmount { get => riempimento; set => riempimento = Mathf.Clamp01(value); }
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable { }

	public class Toggle : Selectable
	{
		public bool isOn;
	}

	// As Unity's: the value always stays within minValue..maxValue.
	public class Slider : Selectable
	{
		float minimo, massimo = 1, valore;
		public float minValue { get => minimo; set { minimo = value; this.value = valore; } }
		public float maxValue { get => massimo; set { massimo = value; this.value = valore; } }
		public float value { get => valore; set => valore = Mathf.Clamp(value, minimo, massimo); }
	}
}
