/*
 * Spawns one enemy at a time from a list of wave entries on a repeating timer, then runs a
 * countdown shown on a radial image before handing over to the next wave. Each time cdRemaining
 * runs out, one enemy is spawned from the first entry that still has enemies left, with the
 * prefab's health raised by enemyStat for that instance only. When a timer expiry finds every
 * entry used up, the wave countdown starts. When that countdown runs out, or ToNextWave is called
 * early, the score manager's wave is advanced, the parent UnliEnemiesSpawner gets the new wave
 * number, and this object disables itself. Start must run first, because Update and ToNextWave use
 * the UI and GameLogic references it looks up.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

	public class EndlessSpawner : MonoBehaviour {
	
	    /// <summary>
	    /// Seconds between spawn attempts; cdRemaining is reset to this each time it drops below
	    /// zero.
	    /// </summary>
	    public float spawnCD;
		/// <summary>
		/// Goes down every frame, even while the wave countdown runs, so spawn checks keep firing
		/// after the wave is used up.
		/// </summary>
		public float cdRemaining;
		/// <summary>
		/// Wait before the next wave, in seconds; it only goes down once canCD is set, and its
		/// value when Start runs is stored as the full length of the radial fill.
		/// </summary>
		public float waveCD;
		/// <summary>
		/// Set once a timer expiry finds nothing left to spawn; it is not cleared here, because
		/// this object disables itself when the wave ends.
		/// </summary>
		bool canCD;
		/// <summary>
		/// Counts timer expiries, including those that spawned nothing.
		/// </summary>
		int countFE;
		/// <summary>
		/// Health tier: 1 to 50 add 20% of base health per step, 51 adds 2000%, 52 adds 9000%, and
		/// any other value leaves health unchanged.
		/// </summary>
		public int enemyStat;
		/// <summary>
		/// Holds the prefab's own health during a spawn so it can be put back after the clone is
		/// made.
		/// </summary>
		public float realHealth;
		GameObject gameLogic;
		
		/// <summary>
		/// Result of the most recent timer expiry; it keeps that value across frames and starts
		/// false, so the end-of-wave check reads what the last expiry found.
		/// </summary>
		bool didSpawn;
		
		bool isGameEnd;
		
		/// <summary>
		/// Entries are used in array order: every enemy of one entry is spawned before the next
		/// entry gets any.
		/// </summary>
		public WaveComponent[] waveComps;
		GameObject radImg;
		
		Image imgRad;
		/// <summary>
		/// Full countdown length, used as the divisor so the radial fill runs from 1 down to 0.
		/// </summary>
		float imgRadS;
		
		Text textS;
		
		/// <summary>
		/// Looks up CanvasRad/ImageNextWave under this object and the Text below it; FindChild
		/// gives null for a missing name and the .gameObject access then throws, so these names
		/// must match the hierarchy.
		/// </summary>
		void Start () {
			canCD = false;
			countFE = 0;
			
			//PROSES MENGEDAPATKAN RADIAL WAKTU PADA CANVAS TIAP NEXTWAVE
			radImg = this.transform.FindChild("CanvasRad").gameObject;
			radImg = radImg.transform.FindChild("ImageNextWave").gameObject;
			imgRad = radImg.GetComponent<Image>();
			imgRadS = waveCD;
			textS = radImg.GetComponentInChildren<Text>();
			
			// Found by name; the score manager and the current wave number are read from this
			// object.
			gameLogic = GameObject.Find("GameLogic");
			isGameEnd = false;
	    }
		
		void Update () {
			//Nggak ngapa-ngapain kalo udah end game :]
			if (isGameEnd) {
				return;
			}
			// The spawn timer runs whether or not the wave countdown has started.
			cdRemaining -= Time.deltaTime;
			// The radial is shown only while the wave countdown runs and kept hidden during the
			// spawning phase.
			if (canCD) {
				waveCD -= Time.deltaTime;
				//Jika radial waktu belum aktif maka aktif-in radialwaktu
				if (!radImg.activeSelf) {
		    		radImg.SetActive (true);
		    	}
			} else {
				//Jika radial waktu masih aktif maka di non-aktif-in agar tidak muncul
				if (radImg.activeSelf) {
		    		radImg.SetActive (false);
		    	}
			}
			
			  // At most one enemy is spawned on each expiry, because the loop breaks after the
			  // first spawn.
			  if (cdRemaining < 0) {
		    	// Timer is done
		    	cdRemaining = spawnCD;
		    	
		    	didSpawn = false;
		    	foreach (WaveComponent wComp in waveComps) {
		    		//Jika enemy yg dispawn belum maksimal maka spawn-in enemy 
		    		if (wComp.spawned < wComp.num) {
		    			wComp.spawned ++;
		    			Vector3 position;
		    			// Spawn height depends on the prefab's exact name, and any name not listed
		    			// gets height 3; x is random from -48 to 42 and z is random between -62
		    			// and -72.
		    			if (wComp.enemyPrefab.name == "rusa1_LOD1"){
		    				position = new Vector3(UnityEngine.Random.Range (-48f, 42f), 1.48f, UnityEngine.Random.Range (-62f, -72f));
		    			}
		    			else if (wComp.enemyPrefab.name == "gorila1_LOD1"){
		    				position = new Vector3(UnityEngine.Random.Range (-48f, 42f), 0.57f, UnityEngine.Random.Range (-62f, -72f));
		    			}
		    			else if (wComp.enemyPrefab.name == "badak1_LOD1"){
		    				position = new Vector3(UnityEngine.Random.Range (-48f, 42f), 0.3f, UnityEngine.Random.Range (-62f, -72f));
		    			}
		    			else if (wComp.enemyPrefab.name == "kangguru1_LOD1"){
		    				position = new Vector3(UnityEngine.Random.Range (-48f, 42f), 0.67f, UnityEngine.Random.Range (-62f, -72f));
		    			}
						else if (wComp.enemyPrefab.name == "rusabsr_LOD1"){
		    				position = new Vector3(UnityEngine.Random.Range (-48f, 42f), 0.21f, UnityEngine.Random.Range (-62f, -72f));
		    			}
		    			else if (wComp.enemyPrefab.name == "Gajah anim 2_LOD1"){
		    				position = new Vector3(UnityEngine.Random.Range (-48f, 42f), 0f, UnityEngine.Random.Range (-62f, -72f));
		    			}
		    			else if (wComp.enemyPrefab.name == "Jerapah anim_LOD1"){
		    				position = new Vector3(UnityEngine.Random.Range (-48f, 42f), 1.8f, UnityEngine.Random.Range (-62f, -72f));
		    			}
		    			else if (wComp.enemyPrefab.name == "Kuda anim_LOD1"){
		    				position = new Vector3(UnityEngine.Random.Range (-48f, 42f), 0.2f, UnityEngine.Random.Range (-62f, -72f));
		    			}
		    			else if (wComp.enemyPrefab.name == "Tikus anim_LOD1"){
		    				position = new Vector3(UnityEngine.Random.Range (-48f, 42f), 0.2f, UnityEngine.Random.Range (-62f, -72f));
		    			}
		    			else{
		    				position = new Vector3 (UnityEngine.Random.Range (-48f, 42f), 3, UnityEngine.Random.Range (-62f, -72f));
		    			}
		    			
		    			// Health is raised on the prefab itself so the clone made by Instantiate
		    			// copies the raised value; because health still equals realHealth here,
		    			// each branch gives base times (1 + p/100), e.g. base 100 with enemyStat 3
		    			// gives 100 + 60*100/100 = 160, and with 51 it gives 2100.
		    			realHealth = wComp.enemyPrefab.GetComponent<Enemy>().health;
		    			if (enemyStat == 1){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (20 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 2){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (40 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 3){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (60 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 4){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (80 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 5){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (100 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 6){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (120 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 7){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (140 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 8){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (160 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 9){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (180 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 10){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (200 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 11){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (220 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 12){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (240 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 13){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (260 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 14){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (280 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 15){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (300 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 16){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (320 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 17){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (340 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 18){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (360 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 19){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (380 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 20){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (400 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 21){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (420 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 22){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (440 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 23){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (460 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 24){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (480 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 25){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (500 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 26){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (520 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 27){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (540 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 28){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (560 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 29){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (580 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 30){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (600 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 31){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (620 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 32){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (640 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 33){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (660 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 34){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (680 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 35){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (700 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 36){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (720 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 37){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (740 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 38){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (760 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 39){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (780 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 40){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (800 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 41){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (820 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 42){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (840 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 43){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (860 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 44){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (880 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 45){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (900 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 46){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (920 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 47){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (940 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 48){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (960 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 49){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (980 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 50){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (1000 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 51){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (2000 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			else if (enemyStat == 52){
		    				wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth + (9000 * wComp.enemyPrefab.GetComponent<Enemy> ().health)/100;
		    			}
		    			
		    			Instantiate (wComp.enemyPrefab, position, Quaternion.identity);
		    			
		    			// Puts the prefab's health back; without this, the next spawn would raise
		    			// an already raised value and the prefab would keep the change.
		    			wComp.enemyPrefab.GetComponent<Enemy> ().health = realHealth;
		    			didSpawn = true;
		    			break;
		    		}
		    	}
		    	countFE ++;
		    	
		    	//Ada batas wave, jika wave sudah selesei maka ada tombol NEXTWAVE 
		    	if (!didSpawn) {
		    		canCD = true;
		    	}
		     }
			 
			//Menunggu r_waktu sebelum lanjut ke next wave
		    if (waveCD > 0) {
		    	imgRad.fillAmount = waveCD / imgRadS;
		    	textS.text = ((int)waveCD).ToString();
		    } else {
		    	if (radImg.activeSelf) {
		    		radImg.SetActive (false);
		    	}
		    }
			
			//jika wave berakhir dan waktu habis maka lanjut ke next wave
			if ((!didSpawn) && (waveCD < 0)) {
				UiSoundManager.btnStart.Play();
				gameLogic.GetComponent<ScoreManager>().addWave();
				// wave is read after addWave so the parent gets the value addWave left; this
				// object must have a parent that carries UnliEnemiesSpawner.
				this.transform.parent.gameObject.GetComponent<UnliEnemiesSpawner>().nextWave(gameLogic.GetComponent<ScoreManager>().wave);
				// Disabling the object stops this Update from running again.
				this.gameObject.SetActive(false);
		    }
		}
		/// <summary>
		/// Skips the rest of the wave countdown and pays money for the time left on it.
		/// </summary>
		public void ToNextWave() {
			UiSoundManager.btnStart.Play();
			gameLogic.GetComponent<ScoreManager>().addWave();
			// Pays 1.5 per second left, truncated: 20.5 s left gives 30; if it is called before
			// the countdown starts, waveCD still holds its full value, e.g. 30 gives 45.
			int cashReward = (int)(waveCD * 1.5);
			gameLogic.GetComponent<ScoreManager>().addMoney(cashReward);
			this.transform.parent.gameObject.GetComponent<UnliEnemiesSpawner>().nextWave(gameLogic.GetComponent<ScoreManager>().wave);
			this.gameObject.SetActive(false);
		}
		
		[Serializable]
		public class WaveComponent {
			public GameObject enemyPrefab;
			public int num;
			/// <summary>
			/// Not serialized, so it starts at 0 on each load and counts the instances made from
			/// this entry.
			/// </summary>
			[NonSerialized] public int spawned;
		}
	}
