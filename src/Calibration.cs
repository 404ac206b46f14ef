/*
 * Plays a splash sequence. The logo fades in over two seconds and fades back out, then the
 * MainMenu scene loads one second later. Update drives this by stepping an integer phase from 1 to
 * 4.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Calibration : MonoBehaviour {

    public Image logo;
    public Image tutorial;
    public Image fade;
    private float logoTimer;
    private float tutorialTimer;
    private float fadeTimer;
    private int phase;
    public GameObject text;
	void Start () {
        phase = 1;
        logoTimer = 0;
        tutorialTimer = 0;
        logo.canvasRenderer.SetAlpha(0);
        tutorial.canvasRenderer.SetAlpha(0);
        fade.canvasRenderer.SetAlpha(0);
        text._SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void Update () {
        if(phase == 1){
        logoTimer += Time.deltaTime;
        // Alpha is logoTimer divided by 2, so it is 0.5 at one second and full at two seconds.
        logo.canvasRenderer.SetAlpha(logoTimer/2);
            if(logoTimer > 2f){
                phase = 2;
            }
        }
        // This is not an else-if, so the frame that ends phase 1 also runs the first fade-out
        // step.
        if(phase == 2){
        logoTimer -= Time.deltaTime;
        logo.canvasRenderer.SetAlpha(logoTimer/2);
            if(logoTimer < 0){
                phase = 3;
            }
        }
        if(phase == 3){
            StartCoroutine(NextScene());
            // Phase 4 matches no branch, so NextScene is started only once.
            phase = 4;
        }
	}
    
    IEnumerator NextScene(){
        yield return new WaitForSeconds(1f);
        Application.LoadLevel("MainMenu");
    }
}
