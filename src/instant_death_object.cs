/*
 * Takes one life through the scene's Game_Controller whenever a layer-11 object collides with this
 * one.
 */
using UnityEngine;

[System.Serializable]
public class instant_death_object : MonoBehaviour {
	private Game_Controller gameController;

    public void Start () {
		Init();
	}

	public void Init () {
		//Gather gameController
		gameController = (Game_Controller)GameObject.FindObjectOfType(typeof(Game_Controller));
	}	
	
	/// <summary>
	/// LostLife itself ignores hits while the player is dead.
	/// </summary>
	public void OnCollisionEnter(Collision collisionInfo) {
		//Make sure it's the player
		if (collisionInfo.gameObject.layer == 11)
			gameController.LostLife();
	}
}
