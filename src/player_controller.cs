using UnityEngine;

/// <summary>
/// The player prefab's script: runs and jumps while under control, and dies, respawns and plays its
/// sounds when the Game_Controller tells it to.
/// </summary>
[System.Serializable]
public class player_controller : MonoBehaviour {
	//Can the user move the player
	public bool isUserControlled;
	//Run and jump speeds
	public float runSpeed = 10;
	public float jumpSpeed = 15;
	//Seconds before we come back after a hit
	public float respawnTime = 2;
	//Sounds
	public AudioClip pickUpSound;
	public AudioClip hitSound;
	public AudioClip gameOverSound;

	private bool dead;
	private Vector3 startPosition;
	private checkpoint lastCheckpoint;
	private Game_Controller gameController;

	public void Start () {
		//The layer and tag that the level objects test for the player
		gameObject.layer = 11;
		gameObject.tag = "Player";
		//Remember where we started
		startPosition = transform.position;
		//Register with the game controller
		gameController = (Game_Controller)Object.FindObjectOfType(typeof(Game_Controller));
		gameController.SetPlayer(this);
	}

	public void Update () {
		//Only move while controlled and alive
		if (!isUserControlled || dead)
			return;
		//Run from the horizontal axis
		Vector3 velocity = rigidbody.velocity;
		velocity.x = Input.GetAxis("Horizontal") * runSpeed;
		//Jump when the button goes down
		if (Input.GetButtonDown("Jump"))
			velocity.y = jumpSpeed;
		rigidbody.velocity = velocity;
	}

	//Remember the last checkpoint we touched
	public void OnTriggerEnter(Collider other) {
		checkpoint touched = (checkpoint)other.GetComponent(typeof(checkpoint));
		if (touched)
			lastCheckpoint = touched;
	}

	public bool IsDead() {
		return dead;
	}

	public void doPickUpSound() {
		audio.PlayOneShot(pickUpSound);
	}

	//Hit: die, and come back after respawnTime
	public void HitEnemy() {
		dead = true;
		isUserControlled = false;
		audio.PlayOneShot(hitSound);
		Invoke("Respawn", respawnTime);
	}

	//Come back at the last checkpoint, or where we started
	public void Respawn() {
		if (lastCheckpoint)
		{
			transform.position = lastCheckpoint.transform.position;
			lastCheckpoint.spawning();
		}
		else
		{
			transform.position = startPosition;
		}
		rigidbody.velocity = Vector3.zero;
		dead = false;
		isUserControlled = true;
		//Fade the game back in
		gameController.respawned();
	}

	//Out of lives
	public void GameOver() {
		dead = true;
		isUserControlled = false;
		audio.PlayOneShot(gameOverSound);
	}
}
