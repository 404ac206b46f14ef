/*
 * Each frame, copies the pose of the handheld controller, pushed 0.2 units forward, or of the
 * head, chosen by a global flag; in the handheld mode, once the game is ended and paused, it
 * switches the UI weapon once.
 */
using UnityEngine;
using UnityEngine.UI;

public class RightHandCtr : MonoBehaviour {
    public Transform HeadModelTransform;
    public Transform HandelModelTransform;
    private bool isfirstTime = true;

    // Use this for initialization
    void Start () {
        // Unparenting means only Update's copying sets this object's pose.
        transform.SetParent(null);
	}
	
	// Update is called once per frame
	void Update () {
        if (GlobalValue.isHandelModel)
        {
            if (GameManager.m_Instance.isGameEnd && GameManager.m_Instance.isPaused) //暂停 且 游戏结束
            {
                if (isfirstTime)
                {
                    Player.m_Instance.SwitchUIWeapon();
                    isfirstTime = false;
                }
            } else
            {
                transform.position = HandelModelTransform.position + HandelModelTransform.forward * 0.2f;
                transform.rotation = HandelModelTransform.rotation;
                isfirstTime = true;
            } 
                                         
        }
        else {
            transform.position = HeadModelTransform.position;
            transform.rotation = HeadModelTransform.rotation;
        }
	}
}
