/*
 * Button that resumes play through GameManager.Resume.
 */
using UnityEngine;

public class GameUI_Resume : GameUIButton {
	
	public override void Activate ()
	{
		GameManager.m_Instance.Resume ();
	}
}
