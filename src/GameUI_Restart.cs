/*
 * Button that calls Player.ScreenOut, then loads the Loading scene one second later.
 */
using UnityEngine;

public class GameUI_Restart : GameUIButton {
	
	public override void Activate ()
	{
		Player.m_Instance.ScreenOut ();
		Invoke ("Load", 1f);
	}
	
	void Load(){
		Application.LoadLevel ("Loading");
	}
}
