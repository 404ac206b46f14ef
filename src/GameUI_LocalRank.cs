/*
 * Button that switches the results board back to the local table.
 */
using UnityEngine;

public class GameUI_LocalRank : GameUIButton {
	
	public override void Activate ()
	{
		GameReults.m_Instance.ShowLocalRank ();
	}
}
