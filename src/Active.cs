/*
 * Shows the no-network panel and clears the pending inventory action if it is "shield".
 */
using UnityEngine;

public class Active : MonoBehaviour {
	public GameObject NoNetworkPanel;
	public void Activate(){
		NoNetworkPanel.SetActive(true);
		if(Inventory.Instance().action.Equals("shield"))
		{
			Inventory.Instance().action = string.Empty;
		}
	} 
}
