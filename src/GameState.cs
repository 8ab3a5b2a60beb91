using UnityEngine;

/// <summary>
/// On GameLogic's child "Canvas Condition": shows the win or the lose panel at the end of a level.
/// </summary>
public class GameState : MonoBehaviour {
	public GameObject winPanel;
	public GameObject losePanel;

	public void showState(bool isWin){
		if (isWin) {
			winPanel.SetActive (true);
			UiSoundManager.btnWin.Play ();
		} else {
			losePanel.SetActive (true);
			UiSoundManager.btnLose.Play ();
		}
	}
}
