using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// A tower spot. It shows the buy panel, sends the shared builder ship, and places the chosen tower
/// when the ship arrives.
/// </summary>
public class TowerGround : MonoBehaviour {

	public GameObject canvas;			//var for Canvass
	public GameObject tower1;			//var for tower1
	public GameObject tower2;			//var for tower2
	public GameObject tower3;			//var for tower3
	public GameObject tower4;			//var for tower4
	public GameObject tempatTower;		//var for tempat tower
	public GameObject gameLogic;		//var for act like game logic
	public Text attText;				//var for att text
	public Text ranText;				//var for rant text
	public Text spdText;				//var for spdText
	public Text cosText;				//var for cos text
	public GameObject cylin;			//var for cityl obj preb

	private GameObject[] canvasTmptTwr;	//var for canvas in the scene
	private GameObject[] canvasTmptTwrUp;//var for canvas up in the scene
	private GameObject player;			//var for player obj

	/// <summary>
	/// While this is true the spot ignores clicks. A tower sets it back to false when it is sold.
	/// </summary>
	public bool isTowerPlaced;			//var boolean, if tower is placed then can't clicked until its sell

	private GameObject ship;			//var for builder ship obj
	private float speedShip = 1f;		//var for heli speed
	private float rotSpeedShip = 5f;		//var for heli rot speed
	private Vector3 startPoint;			//var vec 3 start point
	private Vector3 destination;       //var vec 3 des
	private bool isReached = false;		//var bool is reached
	private float startTime;			//var float beginign time
	private bool isGo = false;			//var bool isGo
	private bool isBack = false;			//var bool isBack
	private GameObject putThisTw;		//var tw
	private Quaternion startRot;		//var for heli starting rotation
	private bool isFinish = false;		//var boolean is finished

	//Find the player and the builder ship and remember its start position
	void Start(){
		player = GameObject.FindGameObjectWithTag ("Player");			
		ship = GameObject.FindGameObjectWithTag ("Builder");
		startPoint = ship.transform.position;					
		startRot = ship.transform.rotation;						
	}

	//Setting Destination so the helic would be moving 
	void FixedUpdate (){
		// Same flight logic as in Tower. Only one job is run, which places the tower on arrival.
		if (Vector3.Distance(ship.transform.position, destination) <= 0.5 && isGo == true) {				//if the helic is within 0.5 of the destination then
			isGo = false;																					//isGo now false
			isReached = true;                 																//isReached now true
			// The tower is placed and paid for on arrival, not when the button is clicked.
			putTower (putThisTw);																			//call putTower
			// Layer 2 is Ignore Raycast. All spots and towers, the new one too, take no clicks until
			// the ship is back and flying idle again.
			changeOtherTG (2);             																	//Change all toweGRs beahaviour
			goBack ();																						//Helic GoBack to start pos
		} else if (isGo == true) {
			// The factor reaches 1 after speedShip seconds, and then the ship snaps to the spot.
			ship.transform.position = Vector3.Lerp (ship.transform.position, destination, (Time.time - startTime)/speedShip);				//Set ship speed between startpos  dest   into one frame
			Vector3 dif = (destination - ship.transform.position);																			//Rotate the ship
			Quaternion rotate = Quaternion.LookRotation(dif * Time.deltaTime);
			ship.transform.rotation = Quaternion.Euler(rotate.eulerAngles.x, rotate.eulerAngles.y, rotate.eulerAngles.z);
		}

		if (Vector3.Distance(ship.transform.position, startPoint) <= 0.5 && isBack == true && isReached == true) {		//if back to stratpost 
			isBack = false;																								//isBack is false
			isReached = false;																							//is reached false
			isFinish = true;            																				//isFinish true
		} else if (isBack == true && isReached == true) {																//back to start pos
			ship.transform.position = Vector3.Lerp (ship.transform.position, startPoint, (Time.time - startTime)/speedShip);					//set the speed ehli from dest to startpos
			Vector3 dif = (startPoint - ship.transform.position);																				//rotate the helic youknow the drill
			Quaternion rotate = Quaternion.LookRotation(dif * Time.deltaTime);
			ship.transform.rotation = Quaternion.Euler(rotate.eulerAngles.x, rotate.eulerAngles.y, rotate.eulerAngles.z);
		}

		// Idle flight only resumes once the ship's yaw is back within 1 degree of where it
		// started.
		if (Mathf.Abs (Mathf.DeltaAngle (ship.transform.eulerAngles.y, startRot.eulerAngles.y)) <= 1 && isFinish == true) {			//if helic isFinsih
			isFinish = false;																																		//isFinish false
			ship.GetComponent<flying> ().enabled = true;				//DoFly					
			ship.GetComponent<flying> ().DoFly ();
			// Layer 0 is Default, so clicks work again.
			changeOtherTG(0);																							//change all towergrs properties
		} else if(isFinish == true){  																								//else it wont finsish untill he reached orignialrot 
			ship.transform.rotation = Quaternion.Slerp (ship.transform.rotation, startRot, Time.deltaTime * rotSpeedShip);
		}

	}

	//GoBuild Function
	public void goBuild (Vector3 des, GameObject tw){
		// Clears flight state left from an earlier job, so the new job starts cleanly.
		resetPos ();					//Helic reset movement state
		putThisTw = tw;					//Find tower obj
		startTime = Time.time;			//getting the current time
		destination = des;				//Get destination pPos
		isBack = false;					//set isBack to false since ship is first built it cant go back
		isReached = false;				//set isReached to false
		isFinish = false;				//set isFinsh false
		isGo = true;					//set isGo to true so the helic could tower 
		// No spot or tower takes clicks from the start of the job, so no second job can take the ship.
		changeOtherTG (2);				//Ignore all towerGround layer

		// The ship's flight script is stopped, so it does not move the ship against the Lerp.
		ship.GetComponent<flying> ().stopFly ();	//stop fly function
		ship.GetComponent<flying> ().enabled = false;	//disable flying
	}

	//Able to Go Back
	public void goBack(){
		startTime = Time.time;			//starTime varibale to getting current time
		isGo = false;					//isGo is set to false 
		isBack = true;					//isBack is set to tru
	}

	//reset Position
	public void resetPos(){				//resetPos is a function 
		isBack = false;					//Just to make sure that isBack is false
		isReached = false;				//Just to make sure that isReached is false
		isFinish = false;				//Just to make sure that isFinish is false
		isGo = false;					//Just to make sure that isGo is false
	}

	//Change the Layer Track of othe towerGRs
	public void changeOtherTG(int layer){
		GameObject[] towerGrounds = GameObject.FindGameObjectsWithTag ("TowerGround");			//var game object towerGrounds is towerGround tag
		GameObject[] towers = GameObject.FindGameObjectsWithTag ("Tower");				//var game object towers is Tower tag
		foreach (GameObject t in towerGrounds) {													//for towerGrounds looping
			t.layer = layer;																	//each towerGround layer becomes layer
		}
		foreach (GameObject t in towers) {												//for towers looping
			t.transform.GetChild (0).gameObject.layer = layer;									//towers has children then it will have the layer become layer
		}
	}

	//Showing the Canvas
	public void showCanvas(){
		// Once a tower stands here the spot does nothing when clicked. The tower's own panel takes
		// over.
		if (isTowerPlaced == false) {												//If isTowerPlace is false then it will do it else it will hide the canvas
			if (canvas.activeSelf == false) {										//if canvas active is false then
				canvas.transform.LookAt(player.transform);							//canvas transform is loooking player
				CloseOtherCanvas(canvas);											//closeotahercanvass is checking the canvas
				canvas.SetActive (true);											//declaring that canvas is true
			} else {												
				canvas.SetActive (false);											//else it will be false
			}
		}
	}

	//Function in case its required more than "TOWER"
	public void CloseOtherCanvas(GameObject canvass){
		if (canvasTmptTwr == null) {																		//if canvasTmptTwr is null
			canvasTmptTwr = GameObject.FindGameObjectsWithTag ("canvasTmptTower");							//canvasTmptTwr is GameObject finf towerTmpt
			canvasTmptTwrUp = GameObject.FindGameObjectsWithTag ("canvasTmptTowerUp");						//canvasTmptTwr is GameObject finf towerTmptUp
		}

		foreach (GameObject c in canvasTmptTwr) {														//canvasTmptTwr is on foreach loop
			c.SetActive (false);																		//set isActive canvasTmptTwr false
		}

		foreach (GameObject t in canvasTmptTwrUp) {														//canvasTmptTrUp is on foreach loop
			t.SetActive (false);																		//set isActive canvasTmptTrUp false
		}
		canvasTmptTwrUp = null;																			//canvasTmptTwrUp is null
		canvasTmptTwr = null;																			//canvasTmptTwr is null
	}

	//use to put and change the towers when placing it to towergr
	public void placeTower(int a){
		// Looked up on each call, so the assigned reference is replaced by the scene's GameLogic
		// object.
		gameLogic = GameObject.Find ("GameLogic");
		// Money is only checked here. It is taken when the ship arrives.
		if( a == 1 && gameLogic.GetComponent<ScoreManager> ().money >= tower1.GetComponentInChildren<Tower>().cost) {
			goBuild (transform.position, tower1);																				//call the function goBuild									
			canvas.SetActive (false);																							//set canvas to false
			// Ignore Raycast on the spot while the ship is on its way, so it cannot be bought
			// twice.
			tempatTower.layer = 2;
		} else if(a == 2 && gameLogic.GetComponent<ScoreManager> ().money >= tower2.GetComponentInChildren<Tower>().cost) {
			goBuild (transform.position, tower2);																				//call the function goBuild
			canvas.SetActive (false);																							//set canvas to false
			tempatTower.layer = 2;
		} else if(a == 3 && gameLogic.GetComponent<ScoreManager> ().money >= tower3.GetComponentInChildren<Tower>().cost) {
			goBuild (transform.position, tower3);																				//call the function goBuild
			canvas.SetActive (false);																							//set canvas to false
			tempatTower.layer = 2;
		} else if(a == 4 && gameLogic.GetComponent<ScoreManager> ().money >= tower4.GetComponentInChildren<Tower>().cost) {
			goBuild (transform.position, tower4);																				//call the function goBuild
			canvas.SetActive (false);																							//set canvas to false
			tempatTower.layer = 2;
		} else {
			UiSoundManager.btnNotEnough.Play ();
		}
	}

	//place TOwer
	public void putTower(GameObject tw){																					//variabel putTower called tw
		UiSoundManager.btnBuild.Play ();																					//UISoundManager
		GameObject towerObj = Instantiate (tw, transform.position, transform.rotation);							//variable towerObj is GameObject the Instantiate tw pos and rot
		// The tower keeps a link to this spot so that selling it can free the spot.
		towerObj.GetComponentInChildren<Tower> ().towerGR = gameObject;														//towerObj is getting components add towergr obj
		// The first level's price starts the running total used for sell refunds.
		towerObj.GetComponentInChildren<Tower> ().totalCost = towerObj.GetComponentInChildren<Tower> ().cost;				//totalCost is equal towerobj 
		isTowerPlaced = true;																								//isTowerPlaced is true
		gameLogic.GetComponent<ScoreManager> ().decreaseMoney (tw.GetComponentInChildren<Tower>().cost);					//gameLogic is GetComponetn with money and decreaseMoneyu
		cylin.SetActive (false);																							//cylin is disable
	}

	//update text in canvas
	public void updateTowerStat(GameObject twr){																			//updateTowerStat called GameObject is twr
		// Only this model shows doubled damage, to match its two bullets per shot.
		if (twr.name == "Tower 1-1 a_LOD1") {
			attText.text = ((twr.GetComponentInChildren<Tower>().damage * 2).ToString());									//attack text is damage of the tower and add multiply by "2"
		}
		else {
			attText.text = twr.GetComponentInChildren<Tower>().damage.ToString();											//attack text is damage of the tower 
		}
		ranText.text = (twr.GetComponentInChildren<Tower>().range.ToString());												//range text will be equal tower range
		spdText.text = (twr.GetComponentInChildren<Tower>().attackSpeed.ToString() + "s");									//attackspeed text will be equal to attackSpeed and the word s added to it
		cosText.text = (twr.GetComponentInChildren<Tower>().cost.ToString());												//cost text will be equal to cost
	}

	//Accesing the prefab cylin and show it
	public void ShowRangeTwr(GameObject twr){
		cylin.transform.position = new Vector3 (transform.position.x, transform.position.y - 3, transform.position.z);		//declaring cylin at first tower position
		// The preview is scaled to range divided by 1.5. Range 15 gives a width of 10.
		cylin.transform.localScale = new Vector3 ((float)(twr.GetComponentInChildren<Tower>().range/1.5), 0, (float)(twr.GetComponentInChildren<Tower>().range/1.5));		//creating cyln range by dividing it with "1.5"
		cylin.SetActive (true);																							//cylin is active
	}

	//Disable the range
	public void DisableRangeTwr(){
		cylin.SetActive (false);																							//cylin set active as false
	}

	//Disable not look when we are not looking at it
	public void DisableNotLook(){																						//DisableNotLook is function
		StartCoroutine (DisableWhenNotLook ());																			//call DisableWhenNotLook function
	}
	public IEnumerator DisableWhenNotLook() {																			//IEnumerator Function
		// Closes all panels and the preview one second after the spot is no longer looked at.
		yield return new WaitForSeconds (1);																			//wait for second is 1
		CloseOtherCanvas (canvas);																						//closeotahercanva called variable canvas
		DisableRangeTwr ();																								//DisableRangeTwr function is called
	}
	public void EnableLook(){
	}
}
