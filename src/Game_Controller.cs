using UnityEngine;


[System.Serializable]
public class Game_Controller : MonoBehaviour {
	public level_controller levelControl;
	public player_controller thePlayer;
	public int totalLevels = 2;
	public bool enableBackgroundScrolling;
	public GameObject backgroundGFX;
	public GameObject gameOverMessageSprite;
	public int localPlayerLife = 3;
	public GUISkin gSkin;

	private int coins;
	private int totalCoins = 10;
	private int currentLevel = 1;
	private bool doneInit;
	private GameObject mainCam;

	// Use this for initialization
	public void Start () {

		localPlayerLife = 3;

		// The level is built after a short delay instead of immediately in Start.
		Invoke ("initLevel", 0.2f);
	}

	public void initLevel()
	{
		//Find the main camera
		mainCam = Camera.main.gameObject;
		//Turn off the gameover message
		gameOverMessageSprite.renderer.enabled = false;
		//Build the level
		levelControl.buildLevel (currentLevel);
		//doneInit to false
		doneInit = false;
		//Fade in
		mainCam.SendMessage ("fadeIn");
	}

	public void SetPlayer(player_controller aPlay)
	{
		thePlayer = aPlay;
		thePlayer.isUserControlled = true;
	}
	
	// Update is called once per frame
	public void Update () {
		// The orb count is taken once, on the first frame the level reports it is ready; doneInit
		// is reset by initLevel so each new level recounts.
		if (doneInit == false && levelControl.levelReady)
		{
			totalCoins = levelControl.coinCount;
			coins = totalCoins;
			//Set to true so we don't do this again
			doneInit = true;
		}

		if (enableBackgroundScrolling && mainCam && thePlayer && !thePlayer.IsDead())
		{
			// The texture offset follows the camera at a small fraction of its position, so the
			// background scrolls slower than the level; at x = 500 the U offset is 1.0.
			backgroundGFX.renderer.material.SetTextureOffset ("_MainTex", new Vector2(mainCam.transform.position.x * 0.0020f, mainCam.transform.position.y * 0.0010f));
		}
	}

	//When the player gets an orb
	public void PickUp(pickup pickupObj)
	{
		// Orbs touched after death are ignored and stay in the level.
		if (thePlayer.IsDead ())
			return;
		//Destory the orb
		pickupObj.DestroyMe ();
		//Decrement the coins by one
		coins--;
		//Play pickup sound
		thePlayer.doPickUpSound ();
		//If we picked up the last one
		if (coins == 0)
		{
			//fade out the game
			mainCam.SendMessage ("fadeOut");
			//disable player controlling
			thePlayer.isUserControlled = false;
			//call NextLevel after 2 seconds
			Invoke ("NextLevel", 2);
		}
	}


	//Lose a life
	public void LostLife()
	{
		// Hits while already dead do not cost a second life.
		if (thePlayer.IsDead ())
			return;

		//Lose one life
		localPlayerLife--;
		//If out of lives
		if (localPlayerLife == 0)
		{
			//Show message
			gameOverMessageSprite.renderer.enabled = true;
			//Call the game over sequence
			GameOver();
			//Play general gameover sound
			thePlayer.GameOver();
		}
		else
		{
			//Play the players hit enemy routine
			thePlayer.HitEnemy();
			//From out to fade the game
			mainCam.SendMessage ("fadeOut");
		}
	}

	public void respawned()
	{
		mainCam.SendMessage ("fadeIn");
	}

	//Load the next level
	public void NextLevel()
	{
		//Clear the level
		levelControl.ClearLevel ();
		//Next level
		currentLevel++;
		//If past the last level, load the first one agaiin
		if (currentLevel > totalLevels)
			currentLevel = 1;
		//Start the level
		initLevel ();
	}

	//GUI function
	public void OnGUI () {
		//Weird scaling hack
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / 600f, Screen.height / 450f, 1));

		//Use our skin
		if (gSkin) {
			GUI.skin = gSkin;
		}
		
		//Counter
		GUI.Label (new Rect (10, 10, 250, 50), "Energy orbs: " + (totalCoins - coins));
		//Lives
		GUI.Label (new Rect (10, 30, 150, 50), "Lives: " + localPlayerLife);
	}

	//Load the main menu after a sec
	public void GameOver()
	{
		// The main menu loads 4 seconds after game over, leaving time for the sound and message.
		Invoke ("LoadMainMenu",4); 
		audio.Play ();
	}

	//Load main menu
	public void LoadMainMenu() {
		UnityEngine.Application.LoadLevel(MenuManager.Instance.AppSettings.MainMenuScene);
	}
}
