using UnityEngine;

/// <summary>
/// The level's money and wave number, on the object named "GameLogic". A level starts at wave 1.
/// </summary>
public class ScoreManager : MonoBehaviour {
	public int money;
	public int wave = 1;

	public void addWave(){
		wave++;
	}

	public void addMoney(int value){
		money += value;
	}

	public void decreaseMoney(int value){
		money -= value;
	}
}
