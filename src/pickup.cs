/*
 * Puts its object on layer 10, finds the scene's Game_Controller on start, and reports itself when
 * a Player-tagged collider enters its trigger.
 */
using UnityEngine;

[System.Serializable]
public class pickup : MonoBehaviour {

	private Game_Controller gameController;

	public virtual void  Start (){
		gameObject.layer = 10;

		gameController = (Game_Controller)(UnityEngine.Object.FindObjectOfType(typeof(Game_Controller)));
	}

	public virtual void  OnTriggerEnter ( Collider other  ){
		if (other.tag == "Player"){
			gameController.PickUp(this);
		}
	}

	public virtual void  DestroyMe (){
		Destroy(gameObject);
	}

}
