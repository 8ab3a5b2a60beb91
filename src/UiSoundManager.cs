using UnityEngine;

/// <summary>
/// Holds the UI sounds in static fields, so every scene can play them without a reference.
/// </summary>
public class UiSoundManager : MonoBehaviour {
	public static AudioSource btnClick;										//SFX
	public static AudioSource btnStart;										//SFX
	public static AudioSource btnNegative;									//SFX
	public static AudioSource btnNotEnough;									//SFX
	public static AudioSource btnBuild;										//SFX
	public static AudioSource btnUpgrade;									//SFX
	public static AudioSource btnSell;										//SFX
	public static AudioSource btnWin;										//SFX
	public static AudioSource btnLose;										//SFX
	public static AudioSource btnShot;										//SFX
	public static AudioSource btnDecreaseLive;								//SFX
	public static GameObject uiMgr;											//Declare GmObj

	/// <summary>
	/// The first instance is kept across scene loads. Later copies destroy themselves.
	/// </summary>
	void Awake () {															//Singleton stuff
		if (uiMgr == null) {												//if uiMgr doesnt exist
			DontDestroyOnLoad (gameObject);									//Add objct to dont destroy situations
			uiMgr = gameObject;												//Add GmObj to uiMgr
		} else if (uiMgr != this) {											//Else if if there is already object that uiMgr hold
			Destroy (gameObject);											//Destroy Duplicated object
		}
	}
	void Start () {
		// The order of the AudioSource components sets which sound each field gets. At least 11
		// are needed, or the indexing fails.
		AudioSource[] uisound = GetComponents<AudioSource>();				//Add all Audio Source to variable
		btnClick = uisound[0];												//Define which source
		btnStart = uisound[1];												//Define which source
		btnNegative = uisound[2];											//Define which source
		btnNotEnough = uisound[3];											//Define which source
		btnBuild = uisound[4];												//Define which source
		btnUpgrade = uisound[5];											//Define which source
		btnSell = uisound[6];												//Define which source
		btnWin = uisound[7];												//Define which source
		btnLose = uisound[8];												//Define which source
		btnShot = uisound[9];												//Define which source
		btnDecreaseLive = uisound[10];										//Define which source
	}
	void Update () {
	}
}
