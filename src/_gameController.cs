using UnityEngine;
using System.Collections;

public class _gameController : MonoBehaviour {
	public  Camera mainCamera;
	public  Camera menuCamera;
	public  Camera joystickCamera;
	
	private static int currentPlayer;
	
	public  int numberOfHumans = 1; 		//number of human players
	public  int numberOfCPU = 1;    		//number of CPU players
	private int numberOfPlayers;			//total number of players
	private int[] playerScores;				//array of player scores
	
	public static int pointsThisTurn;
	public static bool playable = true;
	
	public int numberOfStraws = 20;			//initial number of straws
	public int numberOfMarbles = 20;		//initial number of marbles used
	
	private GameObject marble;
	private GameObject straw;
	private GameObject[] straws;
	private GameObject[] marbles;
	
	private GameObject tubeFloor;
	
	private Material redMaterial;			//the red Material
	private Material blueMaterial;			//the blue Material
	private Material yellowMaterial;		//the yellow Material
	
	private string currentMarbleTag = "marble";		//the marble's tag. used in end when changing tragets
	
	private bool muted;						//is the audio muted
	private string soundString;				//Strings for muting
	
	private int sound = 1;					//gets sats the mute to last mute in previous game
	
	private bool startLayout = true;		//Displays a different button layout when there's no game in progress
	private bool gameActive;				//bool to see if the game is running
	private bool turnOne = true;			//bool to make sure the CPU goes first
	private bool endNotCalled = true;		//helps to end the game only once
	
	//GUISTYLE
	public  GUIStyle customGuiStyle;		//The style of the in game text and MENU Buttons	
	
	//GUI STUFF
	private Rect p1Rect;					//Display rects
	private Rect p2Rect;
	private Rect p3Rect;
	private Rect p4Rect;
	private Rect clockRect;
	
	private Texture2D human;				//Display Texures
	private Texture2D clock;
	private Texture2D computer;
	private Texture2D arrowDown;
	private Texture2D arrowUp;
	private Texture2D soundOn;
	private Texture2D soundOff;
	private Texture2D speakerCurrent;
	
	private Texture2D p1;					//player icons to be desplayed
	private Texture2D p2;
	private Texture2D p3;
	private Texture2D p4;
	
	private Texture2D logo;					//Texture for the start menu
	
	private Rect humUp;						//Increment buttons (start menu)
	private Rect humDown;
	private Rect cpuUp;
	private Rect cpuDown;
	
	private Rect humanMenu;					//the icons (start menu)
	private Rect cpuMenu;
	
	private Rect cpuCount;					//the counters (start menu)
	private Rect humCount;
	
	private Rect start;

	public  GUIStyle smallTextStyle;		//Begin - GUI menus styles and rects
	
	private Rect slotOneRect;
	private Rect slotTwoRect;
	private Rect slotThreeRect;
	private Rect slotFourRect;
	public  GUIStyle imageStyle;

	private Rect startNewRound;				//(End) - GUI menus stile and rect

	private Texture2D winTexture;			//the End games winner announcment
	
	private Rect EndRect;					//rect for the end(same size as the screen)
	
	public static bool strawDeleted;		//Turns are only advanced after the last touched straw is deleted

	int newNumberOfHumans = 1;				//Start menu's increments for the different icons
	int newNumberOfCPU = 1;

	private int gameState = 1;				//gameState 1 is the start scene
											//gameState 2 is the game scene
											//gameState 3 is the end winner display scene
	
	private AudioSource winSound;

	/// <summary>
	/// Reads the second AudioSource on this object as the win sound, so the object needs at least
	/// two AudioSource components.
	/// </summary>
	void Start () {
		
		AudioSource[] sounds = GetComponents<AudioSource>();
		winSound = sounds[1];

		straw = Resources.Load("straw") as GameObject;				//loads the straw and marble prefab

		marble = Resources.Load("marble")as GameObject;
		
		redMaterial = Resources.Load("redStrawMaterial") as Material;			//loads the materials
		blueMaterial = Resources.Load("blueStrawMaterial") as Material;
		yellowMaterial = Resources.Load("yellowStrawMaterial") as Material;
			
		logo = Resources.Load ("DroppemLogo") as Texture2D;				//Loads all the textures used for GUI display
		human = Resources.Load ("human") as Texture2D;
		clock = Resources.Load ("clock") as Texture2D;
		computer = Resources.Load ("computer") as Texture2D;
		arrowDown = Resources.Load ("arrowDown") as Texture2D;
		arrowUp = Resources.Load ("arrowUp") as Texture2D;
		soundOn = Resources.Load ("SpeakerOn") as Texture2D;
		soundOff = Resources.Load ("SpeakerOff") as Texture2D;
		
		tubeFloor = GameObject.FindGameObjectWithTag("pointTrigger");		//finds the began trigger
		// GetInt returns 0 when the key was never saved, so the first launch starts muted.
		sound = PlayerPrefs.GetInt ("sound");								//gets the previously set status of the audio
		
		if (sound == 0) {													//mutes the game or not. sets the textures
			AudioListener.volume = 0;
			speakerCurrent = soundOff;
			muted = true;
			soundString = " Sound: OFF";
		} else {
			AudioListener.volume = 1;
			speakerCurrent = soundOn;
			muted = false;
			soundString = " Sound: ON";
		}

		joystickCamera.gameObject.SetActive(false);

		smallTextStyle.fontSize = Screen.width / 16;			//size of text

		//ROW LOCATIONS
		int firstRow = Screen.height - (Screen.height / 6) * 4;
		int secRow = Screen.height - (Screen.height / 6) * 3;
		int thirdRow = Screen.height - (Screen.height / 6) * 2;
		int fourthRow = Screen.height - (Screen.height / 6) * 1;
		
		//COLUMN LOCATIONS
		int buttonSize = Screen.height / 6;
		int humColumn = Screen.width / 2 + Screen.width / 8;
		int cpuColumn = Screen.width / 2 + Screen.width / 4;
		
		//SET THE RECTS FOR THE BEGIN MENU
		humanMenu = new Rect(humColumn, firstRow, buttonSize, buttonSize);
		cpuMenu = new Rect(cpuColumn, firstRow, buttonSize, buttonSize);
		humUp = new Rect(humColumn, secRow, buttonSize, buttonSize);
		cpuUp = new Rect(cpuColumn, secRow, buttonSize, buttonSize);
		humCount = new Rect(humColumn, thirdRow, buttonSize, buttonSize);
		cpuCount = new Rect(cpuColumn, thirdRow, buttonSize, buttonSize);
		humDown = new Rect(humColumn, fourthRow, buttonSize, buttonSize);
		cpuDown = new Rect(cpuColumn, fourthRow, buttonSize, buttonSize);	
	
		slotOneRect = new Rect (0, firstRow, Screen.width/2, buttonSize);
		slotTwoRect = new Rect (0, secRow, Screen.width/2, buttonSize); 
		slotThreeRect = new Rect (0, thirdRow, Screen.width/2, buttonSize);
		slotFourRect = new Rect (0, fourthRow, Screen.width/2, buttonSize);
		
		//IN GAME ICONS
		clockRect = new Rect (Screen.width-(Screen.width*0.3f),Screen.height-(Screen.height*0.2f),Screen.height/8.5f, Screen.height/8.5f);
		EndRect = new Rect (0, 0, Screen.width, Screen.height);

		// Only the menu camera is hidden here; gameState starts at 1, but the start menu is drawn
		// by OnGUI alone.
		menuCamera.gameObject.SetActive(false);
		
	}

	void Update(){
		
		// In the running game and in the pause layout, Escape goes back to the start menu without
		// clearing the board, and gameActive stays true.
		if (Input.GetKeyDown(KeyCode.Escape)) {							//Back key used to advance menus
			if(gameState == 1)
				Application.Quit();
			else if(gameState == 3){						//Works from the end menu too
				NewGame ();
				setGameCamera();
			}else{
				gameState = 1;											//set the start menu
				setMenuCamera();
			}
		}
		
		if (gameActive) {
			
			bool noMarblesRemaining = true;
			
			// A marble counts as remaining until pointTracker clears activeMarble; when none
			// remain, EndGame starts once, guarded by endNotCalled.
			foreach(GameObject m in marbles) {							//checks to see if there's any marbles remaining
				if(m.GetComponent<marble>().activeMarble == true){
					noMarblesRemaining = false;
					break;
				}
			}
			
			if(noMarblesRemaining && endNotCalled){						//are there any marbles remaining? no - game over
				StartCoroutine(EndGame());
			}

			bool marblesAsleep=true;
			
			// Marbles with no rigidbody, or ones that have already fallen, are not waited on
			// before the turn passes.
			foreach(GameObject s in marbles) {							//(have the marbles slowed down?) are all the active marbles sleeping?
				if(s.rigidbody != null && s.rigidbody.IsSleeping() == false && s.GetComponent<marble>().activeMarble == true){
					marblesAsleep=false;
					break;
				}
			}
			// Points gathered by pointTracker since the last frame go to whoever is current, so
			// marbles that drop before the turn passes still score for the puller.
			playerScores[currentPlayer] = playerScores[currentPlayer] + pointsThisTurn;		//Add current score to the player's total
			pointsThisTurn = 0;																//reset this round score
			
			// The turn passes only when a straw has been removed and every active marble has come
			// to rest.
			if(marblesAsleep == true && strawDeleted == true){	//if marbles are asleep and a straw has been delted, advance the player
				currentPlayer++;										
				
				if(currentPlayer >= numberOfPlayers){
					currentPlayer = 0;
				}
				strawDeleted = false;									//they can't advance again until after the next touch
				playable = true;
				
				// Humans always take the lower indices, so any index at or above numberOfHumans is
				// a CPU seat.
				if(currentPlayer >= numberOfHumans){
					CPUTurn();											//call the CPU's simulated "touch"
				}
			}else if(numberOfHumans == 0 && turnOne == true){			//if no humans, the CPU goes first
				strawDeleted = false;
				playable = true;
				CPUTurn();
				turnOne = false;
			}

		}
	}

	
	/**
	 * Begins a new game
	 **/
	void NewGame(){
				
				endNotCalled = true;								//endgame can be called again
				playable = true;									//touches are possible again
				pointsThisTurn = 0;									//no points scored yet this turn
				strawDeleted = false;								//no straw pulled yet this turn
				turnOne = true;										//the CPU may take the first turn							
		
				numberOfHumans = newNumberOfHumans;					//reset human and cpu number for the new game
				numberOfCPU = newNumberOfCPU;
				// Callers must keep the total between 2 and 4; the score drawing reads at least
				// two entries and the layout has four slots.
				numberOfPlayers = numberOfHumans + numberOfCPU;		//number of player is the sum of the above
				playerScores = new int[numberOfPlayers];			//the array of scores
				for(int i = 0; i<playerScores.Length; i++){			//set all player scores to zero
					playerScores[i] = 0;
				}
				currentPlayer = 0;									//player one goes first (if there any humans)
				
				if (numberOfPlayers == 2) {							//reset the display rects for the players
						p1Rect = new Rect (Screen.width / 50, Screen.height / 4, Screen.width / 17, Screen.height / 4);
						p2Rect = new Rect (Screen.width / 50, (Screen.height / 4)*2, Screen.width / 17, Screen.height / 4);
				} else if (numberOfPlayers == 3) {
						p1Rect = new Rect (Screen.width / 50, (Screen.height / 4)/2, Screen.width / 17, Screen.height / 4);
						p2Rect = new Rect (Screen.width / 50, Screen.height / 4 + (Screen.height / 4)/2, Screen.width / 17, Screen.height / 4);
						p3Rect = new Rect (Screen.width / 50, Screen.height / 4 * 2 + (Screen.height / 4)/2, Screen.width / 17, Screen.height / 4);
				} else {
						p1Rect = new Rect (Screen.width / 50, Screen.height / 4*0, Screen.width / 17, Screen.height / 4);
						p2Rect = new Rect (Screen.width / 50, Screen.height / 4, Screen.width / 17, Screen.height / 4);
						p3Rect = new Rect (Screen.width / 50, Screen.height / 4 * 2, Screen.width / 17, Screen.height / 4);
						p4Rect = new Rect (Screen.width / 50, Screen.height / 4 * 3, Screen.width / 17, Screen.height / 4);
				}
				
				p1 = computer;										//player textures 1 though 4 are default as CPU
				p2 = computer;
				p3 = computer;
				p4 = computer;
				
				if (numberOfHumans == 1) {							//change to human textures if needed
						p1 = human;
				} else if (numberOfHumans == 2) {
						p1 = human;
						p2 = human;
				} else if (numberOfHumans == 3) {
						p1 = human;
						p2 = human;
						p3 = human;
				} else if (numberOfHumans == 4) {
						p1 = human;
						p2 = human;
						p3 = human;
						p4 = human;
				}
				//INTIAL STRAW AREA
				for(int x = 0; x < 5; x++){				//each straw is placed independatly								
					
					float RandY = Random.Range(-0.3f,0.3f);	
					float RandX = Random.Range(-0.3f,0.3f);			
					float RandFirstRot = Random.Range(-5f,5f);
					float RandSecondRot = Random.Range (85f,95f);
					Instantiate(straw, new Vector3(RandX,RandY, 1.2f - (x * 0.6f)), Quaternion.Euler(0f,RandFirstRot,RandSecondRot));
				}
				
				for(int y = 0; y<5; y++){
					
					float RandZ = Random.Range(-.5f,0.5f);	
					float RandFirstRot = Random.Range(80f,100f);
					float RandSecondRot = Random.Range(80f,100f);

					Instantiate(straw, new Vector3((1.2f-(y*.6f)),RandZ, 1.2f - (y * 0.6f)), Quaternion.Euler(0f,RandFirstRot,RandSecondRot));
				}
				
				for(int z = 0; z < 3; z++){
					
					float RandY = Random.Range(0.5f,1f);
					float RandX = Random.Range(-0.3f,0.3f);			
					float RandFirstRot = Random.Range(-5f,5f);
					float RandSecondRot = Random.Range(80f,100f);

					Instantiate(straw, new Vector3(RandX,RandY, 1.2f - (z * 0.6f)), Quaternion.Euler(0f,RandFirstRot,RandSecondRot));
				}
				
				for(int yp = 0; yp<3; yp++){
					
					float RandZ = Random.Range(0.5f,1.2f);
					float RandFirstRot = Random.Range(70f,110f);
					float RandSecondRot = Random.Range(70f,110f);

					Instantiate(straw, new Vector3((1.2f-(yp*.6f)),RandZ, 1.2f - (yp * 0.6f)), Quaternion.Euler(0f,RandFirstRot,RandSecondRot));
				}
				
				straws = GameObject.FindGameObjectsWithTag("straw");	//set of all straw GameObjects
				// Range(1, 3) gives 1 or 2 as the starting colour; after that the colours cycle
				// red, blue, yellow.
				int RandTobeChosen = Random.Range(1, 3);				//random awarding of element to straw that begins the game
				
				foreach(GameObject s in straws){						//this sets the colors of the straws based on:
					if(RandTobeChosen==1){								//random select
						s.renderer.material = redMaterial;
					}else if(RandTobeChosen==2){
						s.renderer.material = blueMaterial;
					}else{
						s.renderer.material = yellowMaterial;
						RandTobeChosen=0;
					}
					RandTobeChosen++;
				}
		
				// Each marble is stacked one unit higher and shifted slightly in z, so they fall
				// one after another into the tube.
				for(int x = 0; x < numberOfMarbles; x++){				//set the marbles.
					// This sets the tag on the prefab itself, so every new marble carries the
					// round's current tag.
					marble.gameObject.tag = currentMarbleTag;
					Instantiate(marble, new Vector3(0f,17f + x, x/75f), Quaternion.identity);						
				}
		
				
				marbles = GameObject.FindGameObjectsWithTag(currentMarbleTag);		//set of all marble GameObjects
				gameState = 2;														//gameState 2 is the normal running gameState, similar to start menu 1
				menuCamera.gameObject.SetActive(false);					//start with the main camera
				mainCamera.gameObject.SetActive(true);
				joystickCamera.gameObject.SetActive(true);
				gameActive = true;											//the game is running
	
	}
	
	/**
	 * Called when no marbles are left
	 **/
	IEnumerator EndGame () {
		
		gameActive = false;
		endNotCalled = false;
		bool moveOut = true;												//moves the tubefloor game object out the way
		
		// The tag alternates each round, so deleteMarbles at the next end or restart only finds
		// this round's marbles.
		if(currentMarbleTag == "marble"){									//resets the marble tag after each round
			currentMarbleTag = "marble2";
		}else{
			currentMarbleTag = "marble";
		}
		
		deleteMarbles ();
		deleteAllStraws ();
		
		Vector3 startPos = tubeFloor.transform.position;					//Lerp the tubefloor out
		Vector3 endPos = tubeFloor.transform.position + new Vector3(0f,0f,4.8f);

		float i = 0;														//lerp progress
		float rate = 1f;
		while (i <1.0f) {
			if(moveOut == false){
				break;
			}
			i += Time.deltaTime * rate;
			tubeFloor.gameObject.transform.position = Vector3.Lerp(startPos, endPos, i);
			yield return null;
		}
		
		moveOut = false;
		// biggestInt needs a strict lead, so any shared top score leaves the tie texture.
		winTexture = Resources.Load("tie") as Texture2D;					//asumes a tie
		
		if(biggestInt(0)){ 													//finds the bigger integer and then sets the end texture
			winTexture = Resources.Load("playerONe") as Texture2D;
		}else if(biggestInt(1)){
			winTexture = Resources.Load("playerTwo") as Texture2D;
		}
		
		if(numberOfPlayers > 2 && biggestInt(2)){
			winTexture = Resources.Load("playerThree") as Texture2D;
		}
		if(numberOfPlayers > 3 && biggestInt(3)){
			winTexture = Resources.Load("playerFour") as Texture2D;
		}
		
		// Waits while the swoosh sound plays before the winner sound and screen.
		yield return new WaitForSeconds(0.7f);									//length of swoosh sound
		
		winSound.Play();														//play winning sound
		
		setMenuCamera();
		gameState = 3;															//gameState 3 is when showing the winner end menu
		
		// i holds the progress reached on the way out, so the floor slides back over the same
		// span.
		while (i >0f) {
			i -= Time.deltaTime * rate;
			tubeFloor.gameObject.transform.position = Vector3.Lerp(startPos, endPos, i);		//bring the tubeFloor back in
			yield return null;
		}
		
		moveOut = true;
	}

	/**
	 * Draws the GUI's for the different game states
	 **/
	void OnGUI () {
	
		//START MENU
		if(gameState == 1){
			GUI.Label(new Rect(0,0,Screen.width,Screen.height/3),logo, imageStyle);
			
			smallTextStyle.alignment = TextAnchor.MiddleRight;
			
			if(startLayout){													//default start menu layout
				// Every menu button also needs at least two players selected, or the press does
				// nothing.
				if(GUI.Button (slotOneRect, "START", smallTextStyle) && newNumberOfCPU + newNumberOfHumans >= 2){
					numberOfHumans = newNumberOfHumans;
					numberOfCPU = newNumberOfCPU;						//set human and cpu players from increment numbers
					numberOfPlayers = numberOfHumans + numberOfCPU;		//add them together for the total number of players
					
					menuCamera.gameObject.SetActive(false);						//switch to main camera view
					mainCamera.gameObject.SetActive(true);
					joystickCamera.gameObject.SetActive(true);
					
					gameState = 2;										//change to gameState 2 (game running)
					startLayout = false;								//change the start menu layout
					NewGame ();											//begin the game
				
				}else if(GUI.Button (slotTwoRect, soundString, smallTextStyle) && newNumberOfCPU + newNumberOfHumans >= 2){
					if(muted){											//unmute the audio, set the textures
						PlayerPrefs.SetInt("sound", 1);
						PlayerPrefs.Save();
						muted = false;
						speakerCurrent = soundOn;
						AudioListener.volume = 1;
						soundString =  " Sound: ON";
						
					}else{												//mute the audio, set the textures
						PlayerPrefs.SetInt("sound", 0);
						PlayerPrefs.Save();
						muted  = true;
						speakerCurrent = soundOff;
						AudioListener.volume = 0;
						soundString = " Sound: OFF";
					}
				
				}else if(GUI.Button (slotThreeRect, "MORE GAMES", smallTextStyle) && newNumberOfCPU + newNumberOfHumans >= 2){
					// Opens the platform store search for the publisher's listing.
					Application.OpenURL("market://search?q=pub:Example+Publisher");
					
				}else if(GUI.Button (slotFourRect, "EXIT", smallTextStyle) && newNumberOfCPU + newNumberOfHumans >= 2){
					Application.Quit();
				}
				
			}else{														//if we're coming from a currently active game
				if(GUI.Button (slotOneRect, "Continue", smallTextStyle) && newNumberOfCPU + newNumberOfHumans >= 2){
					gameState = 2;
					setGameCamera();
				}else if(GUI.Button (slotTwoRect, "Restart", smallTextStyle) && newNumberOfCPU + newNumberOfHumans >= 2){
					
					numberOfHumans = newNumberOfHumans;
					numberOfCPU = newNumberOfCPU;
					numberOfPlayers = newNumberOfHumans + newNumberOfCPU;
					
					deleteMarbles ();
					deleteAllStraws ();
					
					gameState = 2;
					NewGame ();
					setGameCamera();
					
				}else if(GUI.Button (slotThreeRect, "MORE GAMES", smallTextStyle) && newNumberOfCPU + newNumberOfHumans >= 2){
					Application.OpenURL("market://search?q=pub:Example+Publisher");
					
				}else if(GUI.Button (slotFourRect, "EXIT", smallTextStyle) && newNumberOfCPU + newNumberOfHumans >= 2){
					Application.Quit();
				}
			}
			smallTextStyle.alignment = TextAnchor.MiddleCenter;
			
			GUI.Label(humanMenu, human);
			
			if(GUI.Button(humUp, arrowUp, imageStyle)){
				if(newNumberOfHumans < 4){
					newNumberOfHumans++;
					// Raising one count above a total of four lowers the other count, so the total
					// stays at most four.
					if(newNumberOfHumans + newNumberOfCPU > 4){
						newNumberOfCPU--;
					}
				}
			}
			
			GUI.Box(humCount, "" + newNumberOfHumans, smallTextStyle);
			
			if(GUI.Button(humDown, arrowDown, imageStyle)){
				if(newNumberOfHumans > 0){
					newNumberOfHumans--;
				}
			}
			
			GUI.Label(cpuMenu, computer);
			
			if(GUI.Button(cpuUp, arrowUp, imageStyle)){
				if(newNumberOfCPU < 4){
					newNumberOfCPU++;
					if(newNumberOfHumans + newNumberOfCPU > 4){
					newNumberOfHumans--;
					}
				}
			}
			
			GUI.Box(cpuCount, "" + newNumberOfCPU, smallTextStyle);
			
			if(GUI.Button(cpuDown, arrowDown, imageStyle)){
				if(newNumberOfCPU > 0){
					newNumberOfCPU--;
				}
			}
		}
		
		//IN GAME DISPLAY
		if (gameState == 2) {
			GUI.Label(p1Rect, p1);										//player textures
			GUI.Label(p2Rect, p2);										
			
			if(playable == false){
				GUI.Label(clockRect,clock);								//clock used to show not playable, during animations
			}
			
				// This in-game toggle does not write to PlayerPrefs, so the change is not kept
				// into the next launch.
				if(GUI.Button(new Rect(Screen.width - ((int)(Screen.height * .1) *2), (int)(Screen.height * .1) , (int)(Screen.height * .1), (int)(Screen.height * .1)), speakerCurrent, imageStyle)){
					if(muted){													//bring up the mute audio control, sets texture
						speakerCurrent = soundOn;
						muted = false;
						AudioListener.volume = 1;
					}else{
						speakerCurrent = soundOff;
						muted = true;
						AudioListener.volume = 0;
					}
				}
			

			// The current player's score is drawn larger and in yellow.
			if(currentPlayer == 0){						
				customGuiStyle.fontSize = Screen.width/12;
				customGuiStyle.normal.textColor = Color.yellow;			//GUI.box serves as GUI.text but with handy styling abilites
				GUI.Box(p1Rect, "" + playerScores[0], customGuiStyle);	
			}else{
				customGuiStyle.fontSize = Screen.width/14;
				customGuiStyle.normal.textColor = Color.white;
				GUI.Box(p1Rect, "" + playerScores[0], customGuiStyle);
			}
			
			if(currentPlayer == 1){									
				customGuiStyle.fontSize = Screen.width/11;
				customGuiStyle.normal.textColor = Color.yellow;
				GUI.Box(p2Rect, "" + playerScores[1], customGuiStyle);
			}else{
				customGuiStyle.fontSize = Screen.width/14;
				customGuiStyle.normal.textColor = Color.white;
				GUI.Box(p2Rect, "" + playerScores[1], customGuiStyle);
			}
			
			if(numberOfPlayers >= 3){									//only display player text if there's a third player
				if(currentPlayer == 2){
					customGuiStyle.fontSize = Screen.width/11;
					customGuiStyle.normal.textColor = Color.yellow;
				}else{
					customGuiStyle.fontSize = Screen.width/14;
					customGuiStyle.normal.textColor = Color.white;
				}
				
				GUI.Label(p3Rect, p3);
				GUI.Box(p3Rect, "" + playerScores[2], customGuiStyle);
				
			}
			
			if(numberOfPlayers == 4){									//only display player text if there's a fourth player
				if(currentPlayer == 3){
					customGuiStyle.fontSize = Screen.width/11;
					customGuiStyle.normal.textColor = Color.yellow;
				}else{
					customGuiStyle.fontSize = Screen.width/14;
					customGuiStyle.normal.textColor = Color.white;
				}
				
				GUI.Label(p4Rect, p4);
				GUI.Box(p4Rect, "" + playerScores[3], customGuiStyle);
				
			}
			
		}
		
		//END GAME DISPLAY	
		if(gameState == 3){
			// The full-screen win image is itself the button for the next round.
			if(GUI.Button(EndRect, winTexture, imageStyle)){					//win texture is dispalyed, touching it begins a new game
	
				NewGame ();
				setGameCamera();
			}
		}
	}

	/**
	 * Makes the CPU move a random straw every time it's called
	 **/
	void CPUTurn(){
		GameObject[] straws = GameObject.FindGameObjectsWithTag("straw");		//CPU only needs straws
		// Picks a random index from the straws still tagged; with no straws left, the array is
		// empty and there is no valid index to pick.
		GameObject go = straws[Random.Range(0,straws.Length)];					//CPU will always move a random straw (a human could be smarter)

		// Sets moveObject on the chosen straw's testMove component, standing in for a touch;
		// playable stays false until the turn passes.
		go.GetComponent<testMove>().moveObject = true;							//the straw will "touched" and deleted, no animation 

		playable = false;
	}
	
	/**
	 * Below are simple helper methods 
	 **/
	bool biggestInt(int index){													//determines if the player score of the index is higher than all other players
		for(int i = 0; i < playerScores.Length; i++){
			if(i != index){
				if(playerScores[i] >= playerScores[index]){
					return false;
				}
			}
		}
		return true;
	}

	void setMenuCamera(){
		menuCamera.gameObject.SetActive(true);
		mainCamera.gameObject.SetActive(false);
		joystickCamera.gameObject.SetActive(false);
	}
	
	void setGameCamera(){
		menuCamera.gameObject.SetActive(false);
		mainCamera.gameObject.SetActive(true);
		joystickCamera.gameObject.SetActive(true);
	}
	
	void deleteAllStraws(){
		// Uses the straw array from NewGame; entries that were already destroyed come through as
		// null references.
		foreach(GameObject g in straws){
			DestroyImmediate(g);
		}
	}
	
	void deleteMarbles(){
		GameObject[] go = GameObject.FindGameObjectsWithTag(currentMarbleTag);
		
		foreach(GameObject g in go){
			DestroyImmediate (g);
		}
	}
}
