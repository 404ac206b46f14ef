/*
 * A score popup that shows a plus sign and the points. It grows by three times its elapsed seconds
 * each frame, reaching scale 2.5 at half a second, and destroys itself 0.5 seconds after being
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class GenerateScore : MonoBehaviour {

	public Text score;

	private Animator animator;
	private float timer;

	void OnEnable()
	{
		animator = transform.GetComponent<Animator>();
		Invoke("SelfDestroy", 0.5f);
		timer = 0;
	}

	public void PopUp(int s)
	{
		score.text = "+" + s.ToString();
	}

	void Update()
	{
		timer += Time.deltaTime;
		transform.localScale = new Vector3(1 + timer * 3.0f, 1 + timer * 3.0f, 1 + timer * 3.0f);
	}

	private void SelfDestroy()
	{
		Destroy(gameObject);
	}
}
