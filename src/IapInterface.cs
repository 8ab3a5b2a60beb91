/*
 * Turns this panel to face the object tagged Player and switches between a diamond button and its
 * window. Opening the window also hides four images and shows two buttons in the skill and item
 * window.
 */
using UnityEngine;

public class IapInterface : MonoBehaviour {
	public GameObject diamondButton;
	public GameObject windowDiamond;
	public GameObject skillItemWindow;
	
	void Start () {
		lookPly();
		diamondButton.SetActive (true);
		windowDiamond.SetActive (false);
	}
	
	void Update () {
		
	}
	
	public void lookPly(){
		// Needs an object tagged Player in the scene; if there is none, ply is null and the next
		// line throws.
		GameObject ply = GameObject.FindGameObjectWithTag("Player");
		gameObject.transform.LookAt(ply.transform, transform.up);
	}
	
	public void OpenWindow(){
		diamondButton.SetActive(false);
		windowDiamond.SetActive(true);
		skillItemWindow.transform.FindChild("Image").gameObject.SetActive(false);
		skillItemWindow.transform.FindChild("ImageDia").gameObject.SetActive(false);
		skillItemWindow.transform.FindChild("ImageItem").gameObject.SetActive(false);
		skillItemWindow.transform.FindChild("ImageDiaItem").gameObject.SetActive(false);
		skillItemWindow.transform.FindChild("ButtonItem").gameObject.SetActive(true);
		skillItemWindow.transform.FindChild("ButtonUpgrade").gameObject.SetActive(true);
	}
	
	public void CloseWindow(){
		diamondButton.SetActive(true);
		windowDiamond.SetActive(false);
	}
	
	public void refreshSkillItemDiamond(){
		// Each component is checked on its own, so both can refresh; the window must carry both
		// components, or GetComponent returns null and the check throws.
		if (skillItemWindow.GetComponent <SkillUpgradeController>().isActiveAndEnabled){
			skillItemWindow.GetComponent<SkillUpgradeController>().ShowDia();
		}
		
		if (skillItemWindow.GetComponent <ItemPurchase>().isActiveAndEnabled){
			skillItemWindow.GetComponent<ItemPurchase>().ShowDia();
		}
	}
}
