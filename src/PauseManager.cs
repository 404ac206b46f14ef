/*
 * Shows and hides the pause panel. Start hides it by scaling it to zero and turning the tip board
 * on. ShowPanel does the reverse, placing the panel at the player's UI anchor and facing the
 * player.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour {
	
	public static PauseManager m_Instance;
    private void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
        }
        
    }

	void Start () {
		HidePanel ();
	}

	public void HidePanel(){
		TipBoardManager.m_Instance.gameObject._SetActiveRecursively (true);
        Player.m_Instance.UICanvas._SetActiveRecursively(false);
		transform.localScale = Vector3.zero;
    }

	public void ShowPanel(){
        TipBoardManager.m_Instance.gameObject._SetActiveRecursively(false);
        Player.m_Instance.UICanvas._SetActiveRecursively(true);
        // Parenting briefly copies the anchor's world position, and unparenting leaves the panel
        // fixed there.
        transform.SetParent (Player.m_Instance.GameUIPosition);
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
        transform.localRotation = new Quaternion (0, 0, 0, 0);
        transform.SetParent (null);
		transform.eulerAngles = new Vector3 (transform.eulerAngles.x, 0, transform.eulerAngles.z);
		transform.LookAt (Player.m_Instance.transform);
	}
}
