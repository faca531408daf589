// Stand-in for Unity's UI (a plain stand-in, not Unity rebuilt): the slider's value and the text, as
// scripts hold them; nothing is drawn.
namespace UnityEngine.UI
{
	public class Slider : MonoBehaviour {
		float current;

		// 0 to 1.
		public float value { get { return current; } set { current = Mathf.Clamp (value, 0, 1); } }
	}

	public class Text : MonoBehaviour {
		public string text;
	}
}
