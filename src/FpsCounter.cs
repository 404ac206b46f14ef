/*
 * Shows a frame rate averaged over each unscaled second. It hides its own object at Start when
 * display is off, which also stops Update from running.
 */
using UnityEngine;
using UnityEngine.UI;

public class FpsCounter : MonoBehaviour
{
    public static FpsCounter m_Instance;
	const float SampleFrequency = 1.0f;

	public bool m_showFPS = false;
	private float m_totalTime = 0.0f;
    private int m_frames = 0;
	private float m_sampleTimer = SampleFrequency;
    public UnityEngine.UI.Text m_text;
    public GameObject light;
    bool showLight = true;
	void Start ()
    {
        m_Instance = this;
        if (!this.m_showFPS)
        {
            gameObject.SetActive(false);
        }
	}
	public void Update ()
    {
		if( this.m_showFPS )
        {
            // Adds each frame's rate scaled by timeScale, so a 0.02 s frame at scale 1 adds 50;
            // while paused at scale 0, frames add nothing but still count toward the average.
            this.m_totalTime += Time.timeScale / Time.unscaledDeltaTime;
			++this.m_frames;
			this.m_sampleTimer -= Time.unscaledDeltaTime;
			if( this.m_sampleTimer <= 0.0f )
            {
                int f = (int)(this.m_totalTime / m_frames);
                m_text.text = f.ToString();
                m_totalTime  = 0.0f;
                m_frames = 0;
                m_sampleTimer = SampleFrequency;
			}
		}
	}
}
