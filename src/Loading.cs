/*
 * Loads the scene named in GlobalValue asynchronously, adds its spawn scene on top, and holds
 * activation until a fill bar and a crab marker reach the end. Update moves the shown percentage
 * toward the real progress by at most one per frame, so the bar takes at least 100 frames to fill.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// @Function:场景的异步加载
/// </summary>

public class Loading : MonoBehaviour
{

    public Transform crab;
    public Transform startPoint;
    public Transform endPoint;

    public Image slider;

    private uint _nowprocess;

    private Vector3 startp;
    private Vector3 endp;

    AsyncOperation async = null;
    
    void Start()
    {
        slider.fillAmount = 0;

        startp = startPoint.position;
        endp = endPoint.position;

        crab.position = startp;
        _nowprocess = 0;
        StartCoroutine(loadScene());
    }

    IEnumerator loadScene()
    {
        async = SceneManager.LoadSceneAsync(GlobalValue.m_Instance.nextScene);
        SceneManager.LoadSceneAsync(GlobalValue.m_Instance.nextSpawn, LoadSceneMode.Additive);
        async.allowSceneActivation = false;
        yield return async;
    }

    void Update()
    {

        if (async == null)
            return;

        uint temppro;

        //loadLevel完成进度为0.9 ，所以要处理一下
        if (async.progress < 0.9f)
        {
            temppro = (uint)(async.progress * 100);
        }
        else
        {
            temppro = 100;
        }

        // A step of one per frame smooths the bar; for example, a real progress of 0.45 gives a
        // target of 45, which is reached over 45 frames.
        if (_nowprocess < temppro)
        {
            _nowprocess++;
        }

        slider.fillAmount = (float)_nowprocess / 100;

        // The same 0 to 1 fraction drives the fill and the crab, so at 50 the crab sits halfway
        // between the two points.
        crab.position = Vector3.Lerp(startp,endp, (float)_nowprocess / 100);


        // Activation is released only when the shown value reaches 100, which needs a real
        // progress of at least 0.9.
        if (_nowprocess == 100)
            async.allowSceneActivation = true;
    }

}
