using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The item purchase part of the shop's skillItemWindow.
/// </summary>
public class ItemPurchase : MonoBehaviour {
	public Text diamondText;

	public void ShowDia(){
		diamondText.text = GameData.gdata.diamond.ToString ();
	}
}
