/*
 * One row of the global table, where id is its 1-based position on a page.
 */
using UnityEngine;
using UnityEngine.UI;
public class GlobalRank : MonoBehaviour {
	
	public int id;
	public Text rank;
	public Text name;
	public Text score;
	
	public void Clear(){
		rank.text = string.Empty;
		name.text = string.Empty;
		score.text = string.Empty;
	}
}
