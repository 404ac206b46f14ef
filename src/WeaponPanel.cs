/*
 * Keeps one slot highlighted at a time by unselecting the previous one first.
 */
using UnityEngine;

public class WeaponPanel : MonoBehaviour {

	public WeaponSlot[] slots;
	public WeaponSlot selectedSlot;

	public void SelectSlot(int slot){
		if(selectedSlot != null){
			selectedSlot.Unselect();
		}
		slots[slot].Select();
		selectedSlot = slots[slot];
	}

}
