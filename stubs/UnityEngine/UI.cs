// Stand-in for the Unity engine's UI: texts and images keep what the scripts set.
namespace UnityEngine.UI
{
	public class CanvasRenderer
	{
		readonly Graphic m_Graphic;

		internal CanvasRenderer(Graphic graphic)
		{
			m_Graphic = graphic;
		}

		public void SetAlpha(float alpha)
		{
			m_Graphic.m_Alpha = alpha;
		}
	}

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		internal float m_Alpha = 1;

		public CanvasRenderer canvasRenderer { get { return new CanvasRenderer(this); } }
	}

	public class Text : Graphic
	{
		internal string m_Text = string.Empty;

		/// <summary>
		/// Each change reaches the host, which stands in for the screen.
		/// </summary>
		public string text
		{
			get { return m_Text; }
			set
			{
				string v = value ?? string.Empty;
				if (v != m_Text)
				{
					m_Text = v;
					EngineHost.TextChanged(this, v);
				}
			}
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}
}
