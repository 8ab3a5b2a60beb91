using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The skill upgrade part of the shop's skillItemWindow.
/// </summary>
public class SkillUpgradeController : MonoBehaviour {
	public Text diamondText;

	public void ShowDia(){
		diamondText.text = GameData.gdata.diamond.ToString ();
	}
}
