using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Sits on a tower prefab with a placement ground (towerGR) and a next-level prefab (towerUp). It
/// also moves the shared builder ship for upgrade (1), in-place upgrade (2) and sell (3) jobs.
/// </summary>
public class Tower : MonoBehaviour {
	
	public int cost;                                    
	/// <summary>
	/// The running sum of everything paid for this tower and the levels before it. Selling refunds
	/// half of it.
	/// </summary>
	public int totalCost;                                     
	public int damage;                                   
	public float range;                                   
	public float attackSpeed;                             
	public float areaAttack;                              
	public float slowTime;                                
	public GameObject bulletPrefab;	                          
	public GameObject canvasUp;                               
	public GameObject towerUp;                                
	public GameObject towerGR;                                
	public GameObject cyl;                                    
	public GameObject player;                                 

	private float cooldownLeft;								  
	private int towerUpAtt;									  
	private int towerUpCost;								  
	private GameObject[] enemies;							  
	private GameObject nearestEnemy;					      
	private GameObject[] canvasTmptTwrUp;					  
	private GameObject[] canvasTmptTwr;						  
	private GameObject gameLogic;							  
	private GameObject cylObj;								  

	public Text attText;									  
	public Text ranText;									  
	public Text spdText;									  
	public Text cosText;									  
	private GameObject sellWin;								  
	private Text sellText;									  

	private AudioSource shootSound;                           
	private bool isCanShoot = false;
    
	public GameObject ship;
	private float speedShip = 1f;
	private float rotSpeedShip = 5f;									  
	public GameObject sellPar;                                

	private Vector3 startPoint;
	private Vector3 destination;
	private bool isReached = false;
	private float startTime;
	private bool isGo = false;
	private bool isBack = false;
	private Quaternion startRot;
	private bool isFinish = false;
	/// <summary>
	/// The job the ship is flying for: 1 replaces the tower with towerUp, 2 upgrades in place, 3
	/// sells.
	/// </summary>
	private int typeUp = 0;

                                                  
	void Start () 
	{
		isCanShoot = true;

		ship = GameObject.FindGameObjectWithTag ("Builder");  
		startPoint = ship.transform.position;                 
		startRot = ship.transform.rotation;                   

		sellWin = transform.parent.FindChild ("CanvasUp").gameObject;				//Find Object TowerUp
		sellWin = sellWin.transform.FindChild ("Panel").gameObject;					//Find Object TowerUp
		sellWin = sellWin.transform.FindChild ("SellInfo").gameObject;				//Find Object TowerUp
		sellText = sellWin.GetComponentInChildren<Text>();							//Find Sell Text
		shootSound = GetComponent<AudioSource> ();                             
		cylObj = Instantiate (cyl, transform.position, transform.rotation);	//Create range cylinder
		player = GameObject.FindGameObjectWithTag ("Player"); 						//add Player GmObj
		gameLogic = GameObject.Find ("GameLogic");									//add GameLogic GmObj

		nearestEnemy = null;														//Reset when it is just builded

		// When towerUp has this tower's own damage, there is no next prefab, so the next level is
		// worked out here. Example: damage 40 and cost 100 give a next attack of 45 and a next
		// cost of 125.
		if (towerUp.GetComponentInChildren<Tower> ().damage == damage) {			//Check if tower has max attack
			towerUpAtt = damage + (damage/8);										//Add 12.5% Attack
			towerUpCost = cost + (cost/4);											//Add 25% Cost
		} else {
			towerUpAtt = towerUp.GetComponentInChildren<Tower> ().damage;			//Sum Attack
			towerUpCost = towerUp.GetComponentInChildren<Tower> ().cost;			//Sum cost
		}
		updateTowerStat ();															//Display Text Stat
	}


	void Update() {

		// The Lerp factor grows with time since the job started. It reaches 1 after speedShip
		// seconds, so the ship snaps to the target by then. Until then it covers that fraction of
		// the remaining gap each frame.
		if (Vector3.Distance (ship.transform.position, destination) <= 0.5 && isGo == true) {			//Ship depart from startPos to destination
			isGo = false;
			isReached = true;
			// The job is applied on arrival, before the return flight. Money is only taken here,
			// not when the button is clicked.
			upgradeTowerWithAnim(typeUp);																//Build, upgrade or sell the tower once the ship has arrived
			// Layer 2 is Unity's Ignore Raycast layer. Every ground spot and tower base stops
			// taking clicks while the ship is busy.
			changeOtherTG(2);																			//Ignore all towerGround layer
			goBack (typeUp);																			//Then, Go Back to his position
		} else if(isGo == true) {
			ship.transform.position = Vector3.Lerp (ship.transform.position, destination, (Time.time - startTime)/speedShip);					//Go to lerped Position
			Vector3 dif = (destination - ship.transform.position);																			//Get Destination from other pos that faces to dest
			// Scaling the direction by deltaTime does not change the facing that LookRotation
			// returns.
			Quaternion rotate = Quaternion.LookRotation(dif * Time.deltaTime);																//Change to quaternion
			ship.transform.rotation = Quaternion.Euler(rotate.eulerAngles.x, rotate.eulerAngles.y, rotate.eulerAngles.z);					//Rotate ship look towards dest
		}	

		// isReached makes sure the return is only noticed after the ship has been out, not while
		// it is still parked at its start.
		if (Vector3.Distance (ship.transform.position, startPoint) <= 0.5 && isBack == true && isReached == true) {		//After ship builder return to position
			isBack = false;																								//No longer isBack
			isReached = false;																							//set to false
			isFinish = true;																							//Is Finishing
		} else if(isBack == true && isReached == true) {
			ship.transform.position = Vector3.Lerp (ship.transform.position, startPoint, (Time.time - startTime)/speedShip);					//Back to his Original Position
			Vector3 dif = (startPoint - ship.transform.position);																				//Get Orig Position pos that faces to dest
			Quaternion rotate = Quaternion.LookRotation(dif * Time.deltaTime);																	//Change to quaternion
			ship.transform.rotation = Quaternion.Euler(rotate.eulerAngles.x, rotate.eulerAngles.y, rotate.eulerAngles.z);						//Rotate ship look towards orig
		}

       
		// The job counts as done once the ship's yaw is within 1 degree of its start yaw. Only
		// then does the idle flight resume.
		if (Mathf.Abs (Mathf.DeltaAngle (ship.transform.eulerAngles.y, startRot.eulerAngles.y)) <= 1 && isFinish == true) {			//to finish the rotation to originalRot
			isFinish = false;
			ship.GetComponent<flying> ().enabled = true;				//Flysystem Enable				
			ship.GetComponent<flying> ().DoFly ();						//Fly
			// Layer 0 is Default, so ground spots and bases take clicks again.
			changeOtherTG(0);																							//RayCast other TowerGround
			//After back to orig Pos, destroy this tower if it was replaced or sold
			if (typeUp == 1 || typeUp ==3){
				// A replaced or sold tower was already moved underground. It is destroyed only
				// now, because this component drives the ship until the return has finished. Its
				// range cylinder stands apart in the scene, so it goes too.
				Destroy(transform.root.gameObject);
				Destroy(cylObj);
			}
		} else if(isFinish == true){
			ship.transform.rotation = Quaternion.Slerp (ship.transform.rotation, startRot, Time.deltaTime * rotSpeedShip);				//Returning to his original rotation
		}
	}

	//Do heli fly to the place when build and upgrade
	public void goBuild(Vector3 des, int a){
		// Clears any flight state left over, so a new job can start even mid-flight.
		resetPos ();																		//Reset pos if heli ran
		typeUp = a;																			//Pass int which tower is he going to build (1st tower, upgrade, sell)
		startTime = Time.time;																//Get Current time
		destination = des;																	//Pass Tower position to des
		isBack = false;																		//Boolean is back
		isGo = true;        																//Boolean is Go
		// No spot or tower takes clicks from the start of the job, so no second job can take the ship.
		changeOtherTG(2);																	//Ignore all towerGround layer

		// The ship's own flight script is stopped and disabled, so it does not fight the Lerp
		// moves below.
		ship.GetComponent<flying> ().stopFly ();											//Stop Helicopter fly function
		ship.GetComponent<flying> ().enabled = false;										//Disable heli flysystem
	}

	//Heli return to his originalPos
	public void goBack(int a){
		if (a == 1 || typeUp == 3) {														//If tower is being replaced or sold
			isCanShoot = false;																//Tower is no longer shoot
		}
		// The return target comes from the flight script, not from the position saved in Start.
		startPoint = ship.GetComponent<flying> ().startPos;									//Get New origial pos
		startRot = ship.GetComponent<flying> ().startRot;									//Get new originalRot
		startTime = Time.time;																//Get Time again
		isGo = false;																		//isGo set to false
		isBack = true;																		//isBack set to True
	}

	//To reset their position and movement state
	public void resetPos(){
		startPoint = ship.GetComponent<flying> ().startPos;
		startRot = ship.GetComponent<flying> ().startRot;
		isBack = false;
		isReached = false;
		isFinish = false;
		isGo = false;
	}

	//To disable other towerground layer, so the ship can't be sent elsewhere while flying
	public void changeOtherTG(int layer){
		// Searches the whole scene every call, so tower spots added later are covered as well.
		GameObject[] towerGrounds = GameObject.FindGameObjectsWithTag ("TowerGround");			//Get All TowerGround
		GameObject[] towers = GameObject.FindGameObjectsWithTag ("Tower");				//Get Towers
		foreach (GameObject t in towerGrounds) {													//Do Change to all TowerGround
			t.layer = layer;																	//Set to Ignore or back to normal
		}
		foreach (GameObject t in towers) {												//Do the same to Tower Base
			// Only the first child of each tower takes the layer. That is the part that receives
			// clicks.
			t.transform.GetChild (0).gameObject.layer = layer;
		}
	}

	// Tower related :
	// Detect nearest target and Trace it
	void FixedUpdate () {
		// Update the enemies in reach list
		enemies = GameObject.FindGameObjectsWithTag ("enemy");
		// A target is only picked when none is held. The first enemy in range, in search order, is
		// taken rather than the closest. It is kept until it leaves range.
		foreach (GameObject e in enemies) {
			// Check distance between Tower and enemy
			float distanceToEnemy = Vector3.Distance (gameObject.transform.position, e.transform.position);
			if (nearestEnemy == null) {
				// Take the first one found in range
				if (distanceToEnemy < range) {
					nearestEnemy = e;
				}
			}
		}
		if (nearestEnemy == null) {
			return;
		}

		//If monster goes out of range, drop the target
		if (Vector3.Distance (gameObject.transform.position, nearestEnemy.transform.position) <= range) {
			// Aim at the enemy
			Vector3 dif = nearestEnemy.transform.position - transform.position;												//Determine pos for tower to shoot
			Quaternion rotate = Quaternion.LookRotation(dif * Time.deltaTime);												//Change to quaternion
			// Only the yaw is used, so the tower stays upright when enemies are higher or lower.
			transform.rotation = Quaternion.Euler(0, rotate.eulerAngles.y, 0);												//Rotate to faces enemy on the y axis only
				
			// The cooldown only counts down while a target is in range. Between targets, any time
			// left is kept.
			cooldownLeft -= Time.deltaTime;                                  
			// isCanShoot turns false once this tower is being replaced or sold, so it stops firing
			// before it is removed.
			if (cooldownLeft <= 0 && dif.magnitude <= range && isCanShoot == true) {         								//ShootAt Hit , isCanShoot set to disable for upgrading and selling
				cooldownLeft = attackSpeed;
				ShootAt (nearestEnemy);
			}
		} else {
			nearestEnemy = null;
		}
	}
																							//Shoot function for Shooting cube and plane
	public void ShootAt(GameObject e){
		shootSound.Play ();
		//Find Child "RightTip" and "LeftTip" and Instantiate Bullet there
		if (this.gameObject.name == "tower 1-1" || this.gameObject.name == "tower 1-2" || this.gameObject.name == "tower 1-3") {
			Transform d1 = transform.FindChild ("RightTip");
			Transform d2 = transform.FindChild ("LeftTip");
			GameObject bulletObject = Instantiate(bulletPrefab, d1.position, transform.rotation);
			GameObject bulletObject2 = Instantiate (bulletPrefab, d2.position, transform.rotation);
			Bullet bullet = bulletObject.GetComponent<Bullet>();
			Bullet bullet2 = bulletObject2.GetComponent<Bullet>();

			bullet.target = e.transform.FindChild ("Hit");										//Detect pos that from hit object
			bullet.damage = this.damage;														//Pass tower total damage
			bullet.enemy = e;																	//Detect enemy obj
			bullet2.target = e.transform.FindChild ("Hit");										//Detect pos that from hit object
			bullet2.damage = this.damage;														//Pass tower total damage
			bullet2.enemy = e;																	//Detect enemy obj
		} 
		//Find child "Tip" and instantiate bullet, pass the enemy, bul pos
		else if (this.gameObject.name == "tower 3-1" || this.gameObject.name == "tower 3-2" || this.gameObject.name == "tower 3-3") {
			Transform c = transform.FindChild ("Tip");
			GameObject bulletObject = Instantiate(bulletPrefab, c.position, transform.rotation);
			Bullet bullet = bulletObject.GetComponent<Bullet>();

			bullet.target = e.transform.FindChild ("HitArea");
			bullet.damage = this.damage;
			bullet.enemy = e;
			bullet.radius = areaAttack;
			bullet.slowSec = slowTime;
		}
		else {
			Transform b = transform.FindChild ("Tip");
			GameObject bulletObject = Instantiate(bulletPrefab, b.position, transform.rotation);
			Bullet bullet = bulletObject.GetComponent<Bullet>();

			bullet.target = e.transform.FindChild ("Hit");
			bullet.damage = this.damage;
			bullet.enemy = e;
			bullet.radius = areaAttack;
		}
	}

	//To show canvass if tower is clicked, canvas shows Up or Sell info
	public void showCanvasUp(){
		if (canvasUp.activeSelf == false) {
			// Only one upgrade or placement panel is open at a time.
			CloseOtherCanvas (canvasUp);
			// The panel is turned to face the player before it is shown.
			canvasUp.transform.LookAt(player.transform);
			canvasUp.SetActive (true);
		} else {
			canvasUp.SetActive (false);
		}	
	}

	//Close other canvas
	public void CloseOtherCanvas(GameObject canvass){
		// The tagged panels are looked up again on each call and the arrays are cleared
		// afterwards. Panels created later are still found.
		if (canvasTmptTwrUp == null) {																//If canvases are not found yet, find them
			canvasTmptTwrUp = GameObject.FindGameObjectsWithTag ("canvasTmptTowerUp");
			canvasTmptTwr = GameObject.FindGameObjectsWithTag ("canvasTmptTower");
		}

		foreach (GameObject c in canvasTmptTwrUp) {													//Disable Tower Up Canvas
			c.SetActive (false);		
		}
		foreach (GameObject t in canvasTmptTwr) {													//Disable Other Canvas
			t.SetActive (false);		
		}
		canvasTmptTwrUp = null;
		canvasTmptTwr = null;
	}

	//Tower will be upskilled, position ship and start flying, var a is a response depend on clicked button when the tower is clicked 
	public void upgradeTower(int a){
		if (a == 0) {																												//If cancel clicking, close canvas
			canvasUp.SetActive (false);
		} else if (a == 1 && gameLogic.GetComponent<ScoreManager> ().money >= towerUp.GetComponentInChildren<Tower>().cost) {		//If button 1 is clicked and has enough moneyt
			goBuild (transform.position, a);																						//goBuild to that place
			canvasUp.SetActive (false);																								//closeCanvass
			// Ignore Raycast on itself, so this tower cannot be clicked again while it is waiting
			// to be replaced.
			transform.GetChild (0).gameObject.layer = 2;																			//Ignore self
		} else if (a == 2 && gameLogic.GetComponent<ScoreManager> ().money >= towerUpCost) {										//If button 2 is clicked and has enough moneyt
			goBuild (transform.position, a);																						//goBuild to that place
			canvasUp.SetActive (false);																								//closeCanvass
		} else {
			UiSoundManager.btnNotEnough.Play ();																					//ELSE NOT ENOUGH MONEY
		}
	}

	//This function to spawn new tower when ship is prepared
	public void upgradeTowerWithAnim(int a){
		//If button 1 clicked
		if (a == 1) {																									//BUILD BUTTON
			UiSoundManager.btnUpgrade.Play ();																			//Add Sfx
			GameObject nextTower = Instantiate (towerUp, transform.position, transform.rotation);				//Instantiate Next Tower 
			// The ground link is handed on, so the new tower can free the spot when it is sold.
			nextTower.GetComponentInChildren<Tower> ().towerGR = towerGR;													//Pass the variable, so he wont lose track of Tower GR
			nextTower.GetComponentInChildren<Tower> ().totalCost = nextTower.GetComponentInChildren<Tower> ().cost + totalCost;	//Sum the totalCost so selling refunds part of everything spent
			gameLogic.GetComponent<ScoreManager> ().decreaseMoney (towerUp.GetComponentInChildren<Tower> ().cost);		//decrease current money
			// Moves the old tower out of sight instead of destroying it, because this script still
			// has to bring the ship home.
			transform.root.Translate (0, -150, 0);																		//Go underground
		} else if (a == 2) {																							//UPGRADE BUTTON
			UiSoundManager.btnUpgrade.Play ();																			//Add Sfx
			// The tower takes the next attack it showed. Integer division truncates. Example: damage
			// 40 with a next attack of 45 becomes 45; the next attack becomes 50, because 45/8 is 5,
			// and the next cost goes from 125 to 156.
			damage = towerUpAtt;																					//set current tower attack
			totalCost += towerUpCost;																					//set current total cost
			gameLogic.GetComponent<ScoreManager> ().decreaseMoney (towerUpCost);										//decrease current money
			towerUpAtt = (damage + (towerUpAtt / 8));																	//set Tower Next att
			towerUpCost = towerUpCost + (towerUpCost / 4);																//set Tower Next cost
			updateTowerStat ();																							//Display Stat
		} else if (a == 3) {																							//SELL BUTTON
			// Half the total spent, truncated. For example, 225 refunds 112.
			gameLogic.GetComponent<ScoreManager> ().addMoney (totalCost / 2);											//Every sold add money
			towerGR.GetComponentInChildren<TowerGround> ().isTowerPlaced = false;										//Back value Tower ground to normal, no tower is placed
			// Makes the freed spot clickable again.
			towerGR.layer = 0;																							//Re setTag Towerground to Back
			Instantiate (sellPar, transform.position, new Quaternion(0, 1, 1, 0));										//Instantiate Particle
			transform.root.Translate (0, -150, 0);																		//Go Underground
		}
	}

	//Sell the tower
	public void sellTower(){
		goBuild (transform.position, 3);																										//Start HELI
		canvasUp.SetActive (false);																												//Disable Canvas
		transform.GetChild (0).gameObject.layer = 2;																							//Ignore Self
	}

	//update the text stat to display new attack damage;
	public void updateTowerStat(){
		if (this.gameObject.name == "tower 1-1" || this.gameObject.name == "tower 1-2" || this.gameObject.name == "tower 1-3") {
			// Doubled to match the two bullets per shot.
			attText.text = ((damage*2) + "+" + ((towerUpAtt - damage)*2));
		}
		else {
			attText.text = (damage + "+" + (towerUpAtt-damage));
		}
		ranText.text = (range + "+" + (towerUp.GetComponentInChildren<Tower>().range-range));
		spdText.text = (attackSpeed + "s-" + (towerUp.GetComponentInChildren<Tower>().attackSpeed - attackSpeed));
		// The cost shown is the next upgrade's price, not the price already paid.
		cosText.text = (towerUpCost.ToString());
	}

	//show Range
	public void showRange(){
		cylObj.transform.position = new Vector3 (transform.position.x, transform.position.y - 3, transform.position.z);										//Set Pos cyl
		// Range is a radius, so the cylinder is scaled to the diameter. Range 10 gives a width of
		// 20.
		cylObj.transform.localScale = new Vector3 ((range * 2), 0, (range * 2));																		//Setup Range cyl
		cylObj.SetActive (true);																														//Enable cyl
	}

	//Disable Range
	public void disableRange(){
		cylObj.SetActive (false);
	}

	//ShowSellInfo
	public void showSellInfo(){
		sellText.text = (totalCost / 2).ToString();																						
		sellWin.SetActive(true);
	}

	//Disable Canvas
	public void disableSellInfo(){
		sellWin.SetActive (false);
	}

	//Close the canvases and the range display a second after the tower is no longer looked at
	public void DisableNotLook(){
		StartCoroutine (DisableWhenNotLook ());
	}
	public IEnumerator DisableWhenNotLook() {
		// Waits one second after the tower is no longer looked at, then closes all panels and the
		// range display.
		yield return new WaitForSeconds (1);
		CloseOtherCanvas (canvasUp);
		disableRange ();
	}
	public void EnableLook(){
	}
}
