/*
 * Button that switches the results board to the global table.
 */
using UnityEngine;

public class GameUI_GlobalRank : GameUIButton {
	
	public override void Activate ()
	{
		GameReults.m_Instance.ShowGlobalRank ();
	}
}
