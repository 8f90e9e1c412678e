// Stands in for Unity's UnityEngine.UI: the components keep their state (text, colour, sprite, fill, listeners); nothing is drawn.
using System.Text.RegularExpressions;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		Color m_Color = Color.white;

		public Color color { get { return m_Color; } set { m_Color = value; } }
		public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }

		// the sprites are blank: their native size is the size already set
		public virtual void SetNativeSize() { }
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		string m_Text = string.Empty;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
		public bool supportRichText { get; set; } = true;
		public int fontSize { get; set; } = 14;

		// a plain font: half the font size a narrow character, the full size a wide one; lines 1.15 font sizes apart
		public virtual float preferredWidth
		{
			get
			{
				float w = 0f;
				foreach (string line in Lines())
				{
					float lw = 0f;
					foreach (char c in line) lw += c < 0x1100 ? 0.5f : 1f;
					if (lw > w) w = lw;
				}
				return w * fontSize;
			}
		}

		public virtual float preferredHeight { get { return m_Text.Length == 0 ? 0f : Lines().Length * fontSize * 1.15f; } }

		string[] Lines()
		{
			string s = supportRichText ? Regex.Replace(m_Text, "</?(b|i|size|color|material|quad)(=[^>]*)?>", "") : m_Text;
			return s.Split('\n');
		}
	}

	public class Image : MaskableGraphic
	{
		float m_FillAmount = 1f;

		public Sprite sprite { get; set; }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp(value, 0f, 1f); } }
	}

	public class Selectable : Behaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		Button m_Owner;

		public ButtonClickedEvent onClick
		{
			get
			{
				// a clone made by Instantiate gets its own copy of the listeners, as a prefab's button does
				if (m_Owner != this)
				{
					ButtonClickedEvent e = new ButtonClickedEvent();
					e.listeners.AddRange(m_OnClick.listeners);
					m_OnClick = e;
					m_Owner = this;
				}
				return m_OnClick;
			}
			set { m_OnClick = value; m_Owner = this; }
		}
	}

	public class InputField : Selectable
	{
		string m_Text = string.Empty;
		Text m_TextComponent;

		public class SubmitEvent : UnityEngine.Events.UnityEvent<string> { }

		// the scene's listeners of the end of an edit (the console's "type" ends one)
		public SubmitEvent onEndEdit { get; } = new SubmitEvent();

		// the Text that shows it: the one set (if it is below this field), else the first Text below it that is not the placeholder
		public Text textComponent
		{
			get
			{
				for (Transform t = m_TextComponent != null ? m_TextComponent.transform : null; t != null; t = t.parent)
					if (t == transform) return m_TextComponent;
				foreach (Text tx in gameObject.GetComponentsInChildren<Text>())
					if (tx.gameObject.name != "Placeholder") return tx;
				return null;
			}
			set { m_TextComponent = value; }
		}

		public string text
		{
			get { return m_Text; }
			set
			{
				m_Text = value ?? string.Empty;
				Text tx = textComponent;
				if (tx != null) tx.text = m_Text;
			}
		}
	}

	public class ScrollRect : Behaviour
	{
		public RectTransform content { get; set; }

		// nothing scrolls by itself here
		public void StopMovement() { }
	}

	public class LayoutGroup : Behaviour { }

	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
	}

	public class Shadow : Behaviour { }

	public class Outline : Shadow { }
}
