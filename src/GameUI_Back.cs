/*
 * Button that returns to the main menu through GameReults.MainMenu.
 */
using UnityEngine;

public class GameUI_Back : GameUIButton {
	
	public override void Activate ()
	{
		GameReults.m_Instance.MainMenu ();
	}
}
