/*
 * Runs one driving level from its scene load to its result screen. Start reads the scene index and
 * the saved car choice, keeps only the chosen car, builds timers and dialogs, and opens a car hint
 * or the label intro. The intro's tween callbacks f1 and then f2 start the clock and the car.
 * SetGameOverWithCrash turns a crash, a pass or case 2 into lives, stars, cash, coins and best
 * times saved in PlayerPrefs. OnGUI draws the counters and whichever dialogs are shown, and Update
 * handles the music buttons and Escape. Several flags are static, so they outlive a scene reload
 * unless Start or ResetGame sets them again.
 */
using UnityEngine;
using System.Collections;

public class GamePlayScript : MonoBehaviour {
	public GameGUI gameGUI;
	private GameTimer gameTimer;
	private GameObject prefab_timer;
	private GameObject prefab_game_timer;
	/// <summary>
	/// Static, so the value carries over between scene loads; Start sets it again only for scenes 9
	/// to 23 (5 lives, or 3 above scene 13), and other scenes keep whatever was left.
	/// </summary>
	public static int life = 5;
	private GUISkin skin_font;
	public static bool isGameOver;
	public static bool isGamePaused;
	public static bool isCrashed; //if player crashed
	GameObject selectedCar;
	SmoothFollow smoothFollowScript;
	private ArrayList cars_array;
	int totalCars = 5;
	int totalcash;
	int totalcoins;
	int highscore;
	int level;
	bool isGameStarted;
	GamePauseDialog pauseDialog;
	private GameOverDialog gameOverDialog;
	private ConfirmationExitDialog exitDialog;
	private ConfirmationRestartDialog restartDialog;
	SpritesheetAnimation lifebar;
	Texture2D bg_transparent;
	public GameObject loading;
	private GameObject gTime;
	private AudioClip sound_ignition;
	private AudioClip sound_win;
	private AudioClip sound_fail;
	private AudioClip sound_star;
	private AudioClip sound_touch;
	private AudioClip sound_crash;
	private AudioClip sound_coinMixer;
	private AudioClip GamePlaysound;	
	private AudioSource GameplaySource;
	
	int formula;
	/// <summary>
	/// All three per-level tables have 20 entries and are indexed by scene index minus 4, so they
	/// cover scenes 4 to 23; any other scene index makes that lookup throw.
	/// </summary>
	int[] Level_BestTime = {15,18,20,23,18,18,25,20,26,19,34,42,30,42,42,32,23,28,44,34};
	/// <summary>
	/// Times four, this sets the game timer's duration in Start and the one-star limit in
	/// SetGameOverWithCrash; in the score formula it is used without the factor.
	/// </summary>
	int[] Level_WorstTime = {30,30,30,120,60,30,50,50,55,35,50,50,60,120,120,120,60,60,120,120};
	/// <summary>
	/// Read only for scenes 9 and up, where the coin box exists; the coin timer runs for 10 plus
	/// this value.
	/// </summary>
	int[] CoinDelay_Array = {10,10,10,10,10,30,32,32,30,	35,28,21,20,21,30,35,27,28,27,27};
	private Texture2D levelName;
	
	/// <summary>
	/// Called once from Start after the timers exist; gameTimer must not be null here. It replaces
	/// the cash read from "score" in Start with the saved "cash" total.
	/// </summary>
	void ResetGame () 
	{
		isGameOver =false;
		isGamePaused = false;
		isCrashed = false;
		totalcash= PlayerPrefs.GetInt("cash", 0);
		totalcoins = 0;
		gameTimer.Resume();
		isGameStarted = false;
	}
	
	private GameObject coin;
	private CoinScript coinScript;
	private GameObject label;
	public GameObject musicButtonOff;
	public GameObject musicButtonOn;

	private RaycastHit hit;
	private Ray ray;
	public Camera hcam;
	/// <summary>
	/// Goes from 0 to 1 when loadCarUnlockDialog finds an unlockable car, and from 1 to 2 once
	/// UnlockCar_Yes_OnClick pays for it; OnGUI draws the unlock panel only in states 1 and 2.
	/// </summary>
	private int showUnlockDialog = 0; //0 : false , 1 : show Unlock Dialog , 2 : useIt , 3 : finish !!!
	private bool showHintDialog =false; 
	private Texture2D texture_dialog_carUnlock;
	private Texture2D texture_dialog_carHint;
	private Texture2D texture_Bike;
	private Texture2D texture_dialog_sureUnlock;
	private Texture2D texture_dialog_useit;
	
	private GUISkin button_Ok;
	private GUISkin button_Dismiss;
	private GUISkin button_UnlockIt;
	private GUISkin button_GetIt;
	private GUISkin button_UseIt;
	private GUISkin button_Later;
	private GUISkin skin_font_hint;
	
	private int unlockedCash;
	private int unlockedCoins;
	private string unlockedName;
	private UnlockCarDialog unlockCarDialog;
	
	/// <summary>
	/// Order matters here: selectedCar must be found before SmoothFollow targets it and before
	/// LoadHintDialog parses its name. The timers must exist before ResetGame, and LoadHintDialog
	/// runs last because it pauses the timers.
	/// </summary>
	void Start () {		
		//Admob Start
		AdMob.showInterstitial();
		
		// The scene index is the level key: scene 4 is the first level and uses table index 0 and
		// the label texture "Names/l1".
		level = Application.loadedLevel;
		label= GameObject.Find("Label");
		GUITexture g= (GUITexture)label.GetComponent(typeof(GUITexture));
		g.texture = (Texture2D)Resources.Load("Names/"+("l" + (level-3)), typeof(Texture2D));
		
		levelName = (Texture2D)Resources.Load("Names/"+("l" + (level-3)), typeof(Texture2D));
		
		string playerCar = PlayerPrefs.GetString("selected_car");		
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		PlayerPrefs.SetFloat("gametime",2000);
		
		//Audio
		GamePlaysound 		= (AudioClip) Resources.Load("Sounds/GP", typeof(AudioClip));
		sound_ignition 		= (AudioClip) Resources.Load("Sounds/car1", typeof(AudioClip));
		sound_win 			= (AudioClip) Resources.Load("Sounds/win", typeof(AudioClip));
		sound_fail 			= (AudioClip) Resources.Load("Sounds/fail", typeof(AudioClip));
		sound_star 			= (AudioClip) Resources.Load("Sounds/star", typeof(AudioClip));
		sound_touch 		= (AudioClip) Resources.Load("Sounds/click", typeof(AudioClip));
		sound_crash 		= (AudioClip) Resources.Load("Sounds/crash", typeof(AudioClip));
		sound_coinMixer 	= (AudioClip) Resources.Load("Sounds/coins_mixdown5", typeof(AudioClip));

		// Each object tagged "Cars" that is not named like the saved car is deactivated. If none
		// matches, selectedCar stays null and the SetActive call below throws.
		foreach(GameObject go in GameObject.FindGameObjectsWithTag("Cars")) {
			if(go.name == playerCar){
				selectedCar = GameObject.Find(playerCar);
			}else{
				go.SetActive(false);
			}
		}
		
		selectedCar.SetActive(true);
		smoothFollowScript = (SmoothFollow)transform.gameObject.GetComponent("SmoothFollow");
		smoothFollowScript.SetTarget(selectedCar.transform);

		// Music gets its own looping source so it can be swapped from Update, while one-shot
		// effects go through the component's audio.
		GameplaySource = transform.gameObject.AddComponent<AudioSource>();
		GameplaySource.clip = GamePlaysound;
		GameplaySource.loop = true;
		GameplaySource.playOnAwake = true;
		GameplaySource.Play();
		transform.gameObject.AddComponent(typeof(AudioSource));
		cars_array = new ArrayList();		
		totalcash = PlayerPrefs.GetInt("score",0);
		totalcoins = 0;
		PlayerPrefs.SetInt( "car1" ,1);
		//texture timer
		prefab_timer 		= new GameObject("Timer");
		prefab_timer.AddComponent("Timer");
		prefab_game_timer 	= new GameObject("GameTimer");
		prefab_game_timer.AddComponent("GameTimer");
		// Example: scene 4 gives 4 × Level_WorstTime[0] = 4 × 30 = 120 as the game timer's
		// duration.
		gameTimer = CreateGameTimer(4*Level_WorstTime[(level -4)]);
		prefab_game_timer.SetActive(false);
		prefab_timer.SetActive(false);
		
		gameGUI = new GameGUI();
		gameGUI.MainMenu_Button_Pause_OnClick += MainMenu_Button_Pause_OnClick;
		gameOverDialog = new GameOverDialog();
		gameOverDialog.Button_Restart_OnClick += Button_Restart_OnClick;
		gameOverDialog.Button_MainMenu_OnClick += Button_MainMenu_OnClick;
		gameOverDialog.Button_Next_OnClick += Button_Next_OnClick;
		gameOverDialog.Audio_Star += Audio_Star;
		pauseDialog = new GamePauseDialog();
		pauseDialog.Button_Restart_OnClick += Button_Restart_OnClick;
		pauseDialog.Button_Resume_OnClick += Button_Resume_OnClick;
		pauseDialog.Button_MainMenu_OnClick += Button_MainMenu_OnClick;
		exitDialog = new ConfirmationExitDialog();
		exitDialog.Exit_Button_Yes_OnClick += Exit_Button_Yes_OnClick;
		exitDialog.Exit_Button_No_OnClick += Exit_Button_No_OnClick;
		restartDialog = new ConfirmationRestartDialog();
		restartDialog.Restart_Button_Yes_OnClick += Restart_Button_Yes_OnClick;
		restartDialog.Restart_Button_No_OnClick += Restart_Button_No_OnClick;
			
		transform.gameObject.AddComponent("SpritesheetAnimation");		
		lifebar = (SpritesheetAnimation) transform.gameObject.GetComponent("SpritesheetAnimation");
		lifebar.SetActive(false);
		//Showing Lifebar in level 9 to Level 23
		if(level > 8){
			// The lifebar and its lives counter exist only in scenes 9 to 23; DecreaseLife and
			// OnGUI check the same range.
			if(level <= 23){
				lifebar.SetActive(true);
				//life 5 in 9 to 13 and life3 in 14 to 23					
				life =5;
				if(level > 13){
					life = 3;	
				}
			}					
		}
			
		// Scene index 9 or more. A box_level of 3 means the best coin reward has been taken, so
		// the coin is removed; otherwise the coin gets a timer and reports its count through
		// Coin_Tick.
		if(level-4>=5){			
			//Coin Box
			coin = GameObject.FindWithTag("Coin");
			if(PlayerPrefs.GetInt("box_level"+(Application.loadedLevel-4), 0) >= 3){
				coin.SetActive(false);
			}else{
				coinScript = (CoinScript)coin.GetComponent("CoinScript");
				// Example: scene 9 reads CoinDelay_Array[5] = 30, so the coin timer lasts 10 + 30
				// = 40.
				coinScript.SetTimer(	CreateTimer(10 + CoinDelay_Array[level-4]));
				coinScript.Coin_Tick += new CoinScript.OnClickEvent(Coin_Tick);
			}			
		}		
		
		bg_transparent = (Texture2D) Resources.Load("bg_transparent", typeof(Texture2D));		
		skin_font = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Menu", typeof(GUISkin));
		ResetGame();
		transform.tag = "GamePlay";
		//Check carHint		
		LoadHintDialog();
		skin_font.label.fontSize = (int) Utils.getY(20f);
		//Loading
		loading.transform.localPosition = new Vector3(((loading.transform.localPosition.x * 480 /800) *Screen.width / Screen.height),loading.transform.localPosition.y,loading.transform.localPosition.z);
	}
	/// <summary>
	/// Called by iTween when the label finishes moving in. It moves the label out again after a 2
	/// second delay, plays the ignition and unpauses, so f2 runs only after that second tween.
	/// </summary>
	public void f1(){
		iTween.MoveTo(label, iTween.Hash("x", Utils.getX(2f), "easetype", "easeInOutBack", "delay",2.0f,"oncomplete","f2","oncompletetarget",gameObject));							
		audio.PlayOneShot(sound_ignition);		
		ResumeGame();	
	}
	/// <summary>
	/// Last step of the intro: the car is told the game started, the clock starts and pausing is
	/// allowed from then on.
	/// </summary>
	void f2(){		
		selectedCar.GetComponent("CarController").SendMessage("isGameStarted",true);
		gameTimer.StartTime();		
		isGameStarted = true;
	}
	
	/// <summary>
	/// Subscribed to the coin box in Start; the count it stores later decides whether the coin
	/// reward is paid on a pass.
	/// </summary>
	void Coin_Tick(int coins){
		totalcoins = coins;
	}
	void Audio_Star(){
		audio.PlayOneShot(sound_star);
	}
	
	//DecreaseLife false if player Crashed
	bool DecreaseLife(){
		//Showing Lifebar in level 9 to Level 23
		if(level > 8){
			if(level <= 23){
			// Runs only in scenes 9 to 23. It returns true when no life was left or the decrement
			// just reached 0, e.g. 1 → 0 returns true and 3 → 2 returns false; outside that range
			// it returns false, so a crash there does not end the game.
			if(life <= 0) { 
				//Game Over Player Crash			
				return true;
			}else{
				life --;				
				lifebar.Animate(4,prefab_timer);
			}			
			if(life <= 0) { 
				//Game Over Player Crash			
				return true;
			}		
			}					
		}
		return false;
	}
	
	void Button_Next_OnClick() {
		Play_ButtonClickSound();
		gameOverDialog.Hide();
		loadCarUnlockDialog();
	}
	/// <summary>
	/// On the game-over screen this reloads the scene at once; from the pause dialog it asks for
	/// confirmation first.
	/// </summary>
	void Button_Restart_OnClick() {
		Play_ButtonClickSound();
		if(isGameOver){	
			gameOverDialog.Hide();		
			gameTimer.Pause();
			StopGameObjects(false);
			Application.LoadLevel(Application.loadedLevel);							
		}else{
			restartDialog.Show();
			pauseDialog.Hide();
		}
	}
	void Restart_Button_Yes_OnClick() {		
		Play_ButtonClickSound();
		Application.LoadLevel(Application.loadedLevel);
	}
	void Restart_Button_No_OnClick() {
		Play_ButtonClickSound();
		restartDialog.Hide();
		pauseDialog.Show();
	}
	
	void Button_MainMenu_OnClick() {
		Play_ButtonClickSound();		
		if(isGameOver){		
			// Only the increment is under the if: the -1 value of "rateus" stops the counting,
			// while ad_flag, Save and the load of scene 0 run in every game-over case.
			if(PlayerPrefs.GetInt("rateus", 0) != -1)
				PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus", 0) + 1);
				PlayerPrefs.SetInt("ad_flag",2);
				PlayerPrefs.Save();
				Application.LoadLevel(0);							
		}else{
			exitDialog.Show();
			pauseDialog.Hide();
		}			
	}
	
	void Button_Resume_OnClick() {
		Play_ButtonClickSound();		
		pauseDialog.Hide();
		isGamePaused = false;
		ResumeGame();		
	}
	/// <summary>
	/// Ignored until f2 has started the level, so neither Escape nor the pause button can pause
	/// during the intro or the hint.
	/// </summary>
	void MainMenu_Button_Pause_OnClick() {
		if(isGameStarted){
			Play_ButtonClickSound();
			pauseDialog.Show();
			isGamePaused = true;
			PauseGame();
			// Android devices only, not in the editor
			if(Application.platform == RuntimePlatform.Android && !Application.isEditor){
				LeadBoltWrapper.LoadInterstitial();
			}

		}
	}
	void Exit_Button_Yes_OnClick() {
		Play_ButtonClickSound();
		// As in Button_MainMenu_OnClick, only the "rateus" increment is conditional; the flag, the
		// Save and the return to scene 0 always run.
		if(PlayerPrefs.GetInt("rateus", 0) != -1)
			PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus", 0) + 1);
				PlayerPrefs.SetInt("ad_flag",2);  
				PlayerPrefs.Save();
		Application.LoadLevel(0); 		
	}
	void Exit_Button_No_OnClick() {
		Play_ButtonClickSound();
		exitDialog.Hide();
		pauseDialog.Show();	
	}
	void PauseGame() {
		gameTimer.Pause();
		StopGameObjects(true);
		// The coin timer exists only when the coin is active in scenes 9 and up; the activeSelf
		// check skips the case where Start removed the coin after all rewards were taken.
		if((level-4)>=5 && coin.activeSelf){
			coinScript.GetTimer().pause();
		}
	}
	void ResumeGame() {
		gameTimer.Resume();
		if((level-4)>=5 && coin.activeSelf){
			coinScript.GetTimer().resume();
		}
		StopGameObjects(false);
	}
	/// <summary>
	/// Sends the same pause flag to the car's Rotation and CarController components; true freezes
	/// the car and false releases it.
	/// </summary>
	void StopGameObjects(bool stop) {		
		selectedCar.GetComponent("Rotation").SendMessage("Pause", stop);
		selectedCar.GetComponent("CarController").SendMessage("Pause", stop);
	}
	void RateUs_Button_Sure_OnClick() {	
		Play_ButtonClickSound();
	}		
	void Button_Continue_OnClick() {
		Play_ButtonClickSound();
	}
	
	
	//----------------------Tick-------------------//
	public void SetGameOverWithCrash(int val) {
		// val is 0 for a crash, 1 for a pass and 2 for the third outcome; other values save the
		// time and score and show nothing. Example: 135 seconds is saved as "135 sec", mm = 2 and
		// ss = 15.
		int elapsedTime = gameTimer.GetElapsedTime();
		PlayerPrefs.SetString("time" , elapsedTime +" sec");
		PlayerPrefs.SetInt("mm", elapsedTime / 60);
		PlayerPrefs.SetInt("ss", elapsedTime % 60);
		Handheld.Vibrate();
		// formula  = (level - 3)*100 + ((worst time - final time )*1m/60s +CarScore) + Life		
		int levelValue = (Application.loadedLevel-3)*100;
		// Example: scene 5 with 20 seconds elapsed gives levelValue 200 and timeValue (30 − 20) /
		// 60 × 100 ≈ 16.7, cast to 16. If the time is over the worst time, this value is negative.
		float timeValue = ((Level_WorstTime[Application.loadedLevel - 4] - elapsedTime)/60f) * 100;
		int carDurabilityValue = PlayerPrefs.GetInt("carscore");
		int[] LifeValues = {25,50,100,100,100,100};

		// The first five levels add no life bonus. Later ones add LifeValues[life − 1], so 3 lives
		// adds 100 and 1 life adds 25. When life is 0 the first entry is used, so the index never
		// goes below 0.
		if(Application.loadedLevel - 4 <= 4 ){
			formula = levelValue + (int)timeValue + carDurabilityValue;
		}else{
			if(life > 0){
				formula = levelValue + (int)timeValue + LifeValues[life-1] + carDurabilityValue;
			}else{
				formula = levelValue + (int)timeValue + LifeValues[0] + carDurabilityValue;				
			}		
		}			
		bool showAd = false;
		// A crash always shakes the camera, but it ends the level only when DecreaseLife reports
		// that no lives are left; otherwise play goes on.
		if (val == 0 /* crashed */){
			audio.PlayOneShot(sound_crash);
			//-------------Camera Shake-----------------
            iTween.ShakeRotation(gameObject,iTween.Hash("x",1f,"y",1f,"time",1f));
            iTween.ShakePosition(gameObject,iTween.Hash("x",0.1f,"y",0.1f,"time",0.5f));
			if(DecreaseLife()){				
				selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
				StopGameObjects(true);
				isCrashed = true;
				isGameOver =true;				
				
				gameOverDialog.Show(val,0);
				audio.PlayOneShot(sound_fail);
				PlayerPrefs.SetInt("cash_level"+(Application.loadedLevel-4), 0);
				PlayerPrefs.Save();
				showAd = true;
			}
		}else if(val == 1 /* passed */){	
			// A pass adds formula × 10 to the saved cash and stores the same value as this level's
			// cash.
			StopGameObjects(true);
			
			PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + formula*10); 
			
			// "levels" holds the highest unlocked level number; passing scene 5 (level 2) with
			// "levels" at 2 raises it to 3, and a replay of an older level leaves it alone.
			if(PlayerPrefs.GetInt("levels",1) <= Application.loadedLevel-3)
				PlayerPrefs.SetInt("levels",Application.loadedLevel-3+1);
					
			PlayerPrefs.SetInt("cash_level"+(Application.loadedLevel-4), formula*10);
			PlayerPrefs.Save();			
			isGameOver =true;
			isCrashed = false;
			// Star limits in seconds: at most good gives 3 stars, up to the midpoint 2, and above
			// it 1. For scene 4, good = 60 and bad = 120, so 3 stars up to 60 s, 2 up to 90 s,
			// then 1.
			int good = (4* Level_BestTime[(level-4)]);
			int bad = (4* Level_WorstTime[(level-4)]);
			// The first pass stores the time, and later passes lower it only when they are faster,
			// so the stored value is the best time.
			if(PlayerPrefs.GetInt("time_level"+(Application.loadedLevel-4), -1) == -1){
				PlayerPrefs.SetInt("time_level"+(Application.loadedLevel-4), elapsedTime);
				PlayerPrefs.Save();
			}
			if(elapsedTime < PlayerPrefs.GetInt("time_level"+(Application.loadedLevel-4), 0)){
				PlayerPrefs.SetInt("time_level"+(Application.loadedLevel-4), elapsedTime);
				PlayerPrefs.Save();
			}
			
			// In each star branch, the coin reward is paid only in scenes 9 and up, only if at
			// least one coin was collected, and only if it raises box_level. The saved stars only
			// go up.
			if (elapsedTime <= good){
				//-----------------3 stars -------
				gameOverDialog.Show(val,3);				
				if((level - 4)>= 5)
				if(PlayerPrefs.GetInt("box_level"+(Application.loadedLevel-4), 0) <3 && totalcoins>=1){
					PlayerPrefs.SetInt("box_level"+(Application.loadedLevel-4), 3);								
					PlayerPrefs.SetInt("coins_level"+(Application.loadedLevel-4), 300);	
					PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 300);
				}
				if(PlayerPrefs.GetInt("level_star"+(Application.loadedLevel-4), 0) < 3){
					PlayerPrefs.SetInt("level_star"+(Application.loadedLevel-4), 3);
				}								
			}else if(elapsedTime <= (good) + ((bad - good)/2)){
				//-----------------2 stars -------
				gameOverDialog.Show(val,2);					
				// The 200-coin reward is added in full even if an earlier run already paid 100 for
				// this box.
				if((level - 4)>= 5)
				if(PlayerPrefs.GetInt("box_level"+(Application.loadedLevel-4), 0) <2 && totalcoins>=1){
					PlayerPrefs.SetInt("box_level"+(Application.loadedLevel-4), 2);								
					PlayerPrefs.SetInt("coins_level"+(Application.loadedLevel-4), 200);	
					PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 200);
				}
				if(PlayerPrefs.GetInt("level_star"+(Application.loadedLevel-4), 0) < 2){
					PlayerPrefs.SetInt("level_star"+(Application.loadedLevel-4), 2);
				}				
			}else if(elapsedTime >  ((good) + ((bad - good)/2))){
				//----------------1 Star ----------
				gameOverDialog.Show(val,1);							
				if((level - 4)>= 5)
				if(PlayerPrefs.GetInt("box_level"+(Application.loadedLevel-4), 0) <1 && totalcoins>=1){
					PlayerPrefs.SetInt("box_level"+(Application.loadedLevel-4), 1);								
					PlayerPrefs.SetInt("coins_level"+(Application.loadedLevel-4), 100);	
					PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 100);
				}
				// The check is < 2, so a stored 1 is written again and a stored 2 or 3 is left as
				// it is.
				if(PlayerPrefs.GetInt("level_star"+(Application.loadedLevel-4), 0) < 2){
					PlayerPrefs.SetInt("level_star"+(Application.loadedLevel-4), 1);
				}				
			}
			
			selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
			PlayerPrefs.Save();
			
            showAd = true;
			audio.PlayOneShot(sound_win);
			
		}else if(val == 2 /* objected !!!! */){
			// This outcome never changes lives; it clears the level's cash and shows the game-over
			// dialog with 0 stars, like a final crash.
			PlayerPrefs.SetInt("cash_level"+(Application.loadedLevel-4), 0);
			PlayerPrefs.Save();
			audio.PlayOneShot(sound_fail);
			StopGameObjects(true);
			gameOverDialog.Show(val,0);
			selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
            showAd = true;
		}	

		// An interstitial is requested only on Android and only after one of the three outcomes
		// showed the game-over dialog.
		if(showAd && Application.platform == RuntimePlatform.Android)
		{
			//------------------------------------ adding Chartboost  ---> Unity 4.3 ------------------//
            ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
            Debug.Log("*** Chartboost Interstitial() Called  ");
		}   
		PlayerPrefs.Save();		
	}
	
	//-------------Call for android ESC --> Back-----
	void Update () {
		
		// Clicks on the music buttons are found by a ray from hcam through the pointer; on a touch
		// screen that is the last touch position.
		ray = hcam.ScreenPointToRay(Input.mousePosition);
        if(Physics.Raycast(ray, out hit))
        {             
			// The two buttons swap each other. Showing Off in this frame does not trigger the next
			// check, since the ray still hits the On object.
			if(Input.GetMouseButtonDown(0) && hit.collider.gameObject == musicButtonOn)
	        {
	           	 musicButtonOn.SetActive(false);						
				 musicButtonOff.SetActive(true);
				 GameplaySource.clip= GamePlaysound;
				 GameplaySource.Play();
				
			}		
			// Clearing the clip leaves the source looping without a clip; the other button sets
			// the clip again and calls Play.
			if(Input.GetMouseButtonDown(0) && hit.collider.gameObject == musicButtonOff)
	        {	          	
				 musicButtonOff.SetActive(false);						
				 musicButtonOn.SetActive(true);
				 GameplaySource.clip= null;
			}	
        }
		
		//GameOver Score Changes
		if (gameOverDialog.isShown){
			// The dialog needs its Update each frame while shown, to run its score changes.
			gameOverDialog.Update();
		}
			
		//Esc
		if( !isGameOver && Input.GetKeyDown(KeyCode.Escape) ) {
			// Escape works like the pause button, with the same isGameStarted check, but it also
			// loads an interstitial on every platform.
			MainMenu_Button_Pause_OnClick();
			LeadBoltWrapper.LoadInterstitial();
		}
	}
	
	/// <summary>
	/// Both factories clone an inactive template made in Start and set the new timer's duration;
	/// the clone is not destroyed here.
	/// </summary>
	private Timer CreateTimer(int delay_) {
		GameObject go = (GameObject) GameObject.Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
		Timer timer = (Timer) go.GetComponent("Timer");
		timer.SetTimeDuration(delay_);
		return timer;
	}	
	private GameTimer CreateGameTimer(int delay_) {
		GameObject go = (GameObject) GameObject.Instantiate(prefab_game_timer, Vector3.zero, Quaternion.identity);
		GameTimer timer = (GameTimer) go.GetComponent("GameTimer");
		timer.SetTimeDuration(delay_);
		return timer;
	}
	
	void OnGUI() {			
		gameGUI.OnGUI();
		
		GUI.skin = skin_font;
		GUI.Label(new Rect(Utils.getX(70),Utils.getY(62), 200, 100),string.Empty + totalcash);
		GUI.Label(new Rect(Utils.getX(70),Utils.getY(124), 200, 100),string.Empty + totalcoins);		
		// The lives counter is drawn only while the lifebar was turned on by Start, which matches
		// scenes 9 to 23.
		if(lifebar.IsActive()){
			GUI.Label(new Rect(Utils.getX(630),Utils.getY(57), 200, 100),"x "+ life);			
		}		
		GUI.depth = 1;	
		//Body Dialog
		if(gameOverDialog.isShown){
			// Each shown dialog gets its own full-screen overlay, so two open dialogs stack two
			// overlays.
			GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height), bg_transparent);
			gameOverDialog.OnGUI();
		}		
		if(pauseDialog.isShown){
			GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height), bg_transparent);
			pauseDialog.OnGUI();
		}		
		if(exitDialog.isShown){
			GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height), bg_transparent);
			exitDialog.OnGUI();
		}
		
		if(restartDialog.isShown){
			GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height), bg_transparent);
			restartDialog.OnGUI();
		}
		// While the confirm dialog is shown it replaces the unlock panel; after Yes or No hides
		// it, GUI_CarUnlock draws again in state 2 or 1.
		if(showUnlockDialog == 1 || showUnlockDialog == 2){
			if(unlockCarDialog.isShown) unlockCarDialog.OnGUI(); else GUI_CarUnlock();
		}
		if(showHintDialog) GUI_CarHint();
	}
	
	/// <summary>
	/// The branches are tried in order, so the bus4 hint (level index 17 and up) is reached only
	/// when numCar is at least 3. For example, car 1 at level index 18 gets bus3, and car 3 gets
	/// bus4.
	/// </summary>
	private void LoadHintDialog(){
		texture_Bike = null;
		
		skin_font_hint = (GUISkin)Resources.Load("GUISkins/Hint/Skin_Font", typeof(GUISkin));
		skin_font_hint.label.fontSize = (int)Utils.getX(20f);
		
		var lvl_num = Application.loadedLevel - 4;
		// The car number is the last character of the car's name, so names must end in a single
		// digit or int.Parse throws.
		int numCar = int.Parse(selectedCar.name[selectedCar.name.Length-1].ToString()); //Selected Car
		if( numCar<2 && lvl_num >4 && lvl_num <= 9 ){
			texture_Bike = (Texture2D)Resources.Load("Help/bus2", typeof(Texture2D));			
		}else if(numCar<3 && lvl_num > 9){
			texture_Bike = (Texture2D)Resources.Load("Help/bus3", typeof(Texture2D));
		}else if(numCar<4 && lvl_num >16){
			texture_Bike = (Texture2D)Resources.Load("Help/bus4", typeof(Texture2D));
		}
		showHintDialog = texture_Bike != null;
		if (showHintDialog){
			button_Ok		= (GUISkin) Resources.Load("GUISkins/Hint/CarHint/Button_Ok",		typeof(GUISkin));
			button_GetIt	= (GUISkin) Resources.Load("GUISkins/Hint/CarHint/Button_GetIt",	typeof(GUISkin));

			texture_dialog_carHint = (Texture2D) Resources.Load("Help/dialog_can_hint", 	typeof(Texture2D));
			
			// The game stays paused while the hint is shown; its Ok button starts the same label
			// tween as the else branch, so f1 and f2 then run as usual.
			PauseGame();
			PlayerPrefs.SetInt("level_play_count"+level, 0);
		}else{
			PauseGame();			
			float label_x = 0.2f;
			label.transform.localPosition = new Vector3(label_x,label.transform.localPosition.y,label.transform.localPosition.z);
			iTween.MoveTo(label, iTween.Hash("x", Utils.getX(label_x), "easetype", "easeInOutBack", "loopType", "none","oncomplete","f1","oncompletetarget",gameObject));
		}
	}
	
	private void loadCarUnlockDialog(){
		//CarUnlock
		if((unlockedName = CarSelectionSceneScript.checkCarUnlock(PlayerPrefs.GetInt("cash"), PlayerPrefs.GetInt("coins"))) != string.Empty){	
			// checkCarUnlock returns a name when a car can be bought with the saved cash and
			// coins. The price, image name and car data it needs are read back from the
			// "checkCarUnlock_" prefs.
			showUnlockDialog = 1;
																		
			texture_dialog_carUnlock = (Texture2D)Resources.Load("Help/dialog_can_unlock", typeof(Texture2D));
			texture_dialog_useit = (Texture2D) Resources.Load("Help/dialog_useit", typeof(Texture2D));
			
			button_UnlockIt	= (GUISkin) Resources.Load("GUISkins/Hint/CarUnlock/Button_UnlockIt", 	typeof(GUISkin));
			button_Dismiss	= (GUISkin) Resources.Load("GUISkins/Hint/CarUnlock/Button_Dismiss", 	typeof(GUISkin));
			button_UseIt	= (GUISkin) Resources.Load("GUISkins/Hint/CarUnlock/Button_UseIt", 		typeof(GUISkin));
			button_Later	= (GUISkin) Resources.Load("GUISkins/Hint/CarUnlock/Button_Later", 		typeof(GUISkin));
			
			texture_Bike 	= (Texture2D) Resources.Load("Help/"+ PlayerPrefs.GetString("checkCarUnlock_Name"), typeof(Texture2D));
			
			unlockedCash 	= PlayerPrefs.GetInt("checkCarUnlock_Cash");
			unlockedCoins 	= PlayerPrefs.GetInt("checkCarUnlock_Coins");
			
			unlockCarDialog = new UnlockCarDialog();
			unlockCarDialog.UnlockCar_Yes_OnClick 	+= UnlockCar_Yes_OnClick;
			unlockCarDialog.UnlockCar_No_OnClick 	+= UnlockCar_No_OnClick;
		}else{
			// If no car can be unlocked, Next goes straight to the next scene.
			Application.LoadLevel(Application.loadedLevel+1);							
		}
	}
	
	/// <summary>
	/// The price is taken from the saved totals and each result is clamped at 0. Example: cash 500
	/// and price 800 gives −300, so both the field and the pref become 0.
	/// </summary>
	public void UnlockCar_Yes_OnClick(){		
		audio.PlayOneShot(sound_coinMixer);
		PlayerPrefs.SetInt(unlockedName ,1);
		totalcash = PlayerPrefs.GetInt("cash") - unlockedCash;
		totalcoins = PlayerPrefs.GetInt("coins") - unlockedCoins;
		PlayerPrefs.SetInt("cash" , totalcash < 0 ? totalcash = 0 : totalcash);
		PlayerPrefs.SetInt("coins" , totalcoins < 0 ? totalcoins = 0 : totalcoins);
		PlayerPrefs.SetInt("car"+PlayerPrefs.GetInt("checkCarUnlock_car"), 1);
		showUnlockDialog = 2;
		PlayerPrefs.Save();
		unlockCarDialog.Hide();
	}
	
	public void UnlockCar_No_OnClick(){
		unlockCarDialog.Hide();
		Play_ButtonClickSound();
	}
	
	private void GUI_CarUnlock(){
		// Centers the dialog. Inner buttons and labels use design offsets from its top-left,
		// passed through Utils.getX and getY.
		float x =  (Screen.width /2) - (Utils.getX(texture_dialog_carUnlock.width)/2);
		float y =  (Screen.height/2) - (Utils.getY(texture_dialog_carUnlock.height)/2);
		
		GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height), bg_transparent);
		if(showUnlockDialog == 1){
			GUI.DrawTexture(new Rect(x,y,Utils.getX(texture_dialog_carUnlock.width),Utils.getY(texture_dialog_carUnlock.height)),texture_dialog_carUnlock);
			GUI.DrawTexture(new Rect(x + Utils.getX(30),y + Utils.getY(70),Utils.getX(texture_Bike.width),Utils.getY(texture_Bike.height)),texture_Bike);
			GUI.skin = button_Dismiss;
			if(GUI.Button(new Rect(x + Utils.getX(240),y + Utils.getY(210), Utils.getX(button_Dismiss.button.active.background.width), Utils.getY(button_Dismiss.button.active.background.height)), string.Empty)) {
				Play_ButtonClickSound();
		    	Application.LoadLevel(Application.loadedLevel+1);							
	    	}
			GUI.skin = button_UnlockIt;
			if(GUI.Button(new Rect(x + Utils.getX(70),y + Utils.getY(210), Utils.getX(button_UnlockIt.button.active.background.width), Utils.getY(button_UnlockIt.button.active.background.height)), string.Empty)) {
				Play_ButtonClickSound();
		    	
				showHintDialog = false;
				unlockCarDialog.Show();
	    	}
			GUI.skin = skin_font_hint;
			GUI.Label( new Rect(x + Utils.getX(280),y + Utils.getY(80), 200, 100),unlockedCash +string.Empty);
			GUI.Label( new Rect(x + Utils.getX(280),y + Utils.getY(130), 200, 100),unlockedCoins+string.Empty);
		}else if(showUnlockDialog == 2){
			GUI.DrawTexture(new Rect(x,y,Utils.getX(texture_dialog_useit.width),Utils.getY(texture_dialog_useit.height)),texture_dialog_useit);		
			GUI.skin = button_Dismiss;
			if(GUI.Button(new Rect(x + Utils.getX(240),y + Utils.getY(210), Utils.getX(button_Dismiss.button.active.background.width), Utils.getY(button_Dismiss.button.active.background.height)), string.Empty)) {
				Play_ButtonClickSound();
		    	Application.LoadLevel(Application.loadedLevel+1);							
	    	}
			GUI.skin = button_UseIt;
			// The Use It button is sized from the Unlock It skin's background, not from
			// button_UseIt.
			if(GUI.Button(new Rect(x + Utils.getX(70),y + Utils.getY(210), Utils.getX(button_UnlockIt.button.active.background.width), Utils.getY(button_UnlockIt.button.active.background.height)), string.Empty)) {
				Play_ButtonClickSound();
		    	
				showHintDialog = false;
				
				Debug.Log(PlayerPrefs.GetInt("checkCarUnlock_car"));
				// Copies the unlocked car's data from the "checkCarUnlock_" prefs into the active
				// car prefs, so the next scene's Start chooses that car.
				PlayerPrefs.SetString("selected_car" ,PlayerPrefs.GetString("checkCarUnlock_selected_car"));
				PlayerPrefs.SetInt("steer"  ,PlayerPrefs.GetInt("checkCarUnlock_steer"));
				PlayerPrefs.SetInt("engine" ,PlayerPrefs.GetInt("checkCarUnlock_engine"));
				PlayerPrefs.SetInt("carscore" ,PlayerPrefs.GetInt("checkCarUnlock_carscore"));
				PlayerPrefs.SetInt("fourwheeldrive" ,PlayerPrefs.GetInt("checkCarUnlock_fourwheeldrive"));
				PlayerPrefs.Save();
				
				Application.LoadLevel(Application.loadedLevel+1);
	    	}
		}
	}
	private void GUI_CarHint(){
		float x =  (Screen.width /2) - (Utils.getX(texture_dialog_carHint.width)/2);
		float y =  (Screen.height/2) - (Utils.getY(texture_dialog_carHint.height)/2);
		
		GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height), bg_transparent);
		GUI.DrawTexture(new Rect(x,y,Utils.getX(texture_dialog_carHint.width),Utils.getY(texture_dialog_carHint.height)),texture_dialog_carHint);
		
		GUI.DrawTexture(new Rect(x + Utils.getX(40),y + Utils.getY(80),Utils.getX(texture_Bike.width),Utils.getY(texture_Bike.height)),texture_Bike);
		GUI.skin = button_Ok;
		// Dismissing the hint resets the unlock state to 0 and starts the label intro, which calls
		// f1 when it ends.
		if(GUI.Button(new Rect(Screen.width/2 - Utils.getX(button_Ok.button.active.background.width)/2, y + Utils.getY(200), Utils.getX(button_Ok.button.active.background.width), Utils.getY(button_Ok.button.active.background.height)), string.Empty)) {
			Play_ButtonClickSound();
    		showHintDialog = false;
			showUnlockDialog = 0;
			iTween.MoveTo(label, iTween.Hash("x", Utils.getX(0.2f), "easetype", "easeInOutBack", "loopType", "none","oncomplete","f1","oncompletetarget",gameObject));
		}
	}
	
	void Play_ButtonClickSound(){			
		audio.PlayOneShot(sound_touch);
	}
}
