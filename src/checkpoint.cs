using UnityEngine;

[System.Serializable]
public class checkpoint : MonoBehaviour {
	private animation_controller animationControl;

	//Gather reference to our animation_controller
	public void Start () {
		//Gather reference to our animation_controller
		animationControl = (animation_controller)this.gameObject.GetComponent(typeof(animation_controller));

		//Do our first add animation functions for the idle animation
		animationControl.AddAnimation("idle", 0.2f, new Vector2[]
		              {
			new Vector2(110, 158),
			new Vector2(146, 158),
			new Vector2(146, 158),
			new Vector2(434, 158)
		}, true
		);
		
		//Do our add animation functions for the checkpoint animation
		animationControl.AddAnimation("checkpoint", 0.2f, new Vector2[]
		              {
			new Vector2(110, 158),
			new Vector2(146, 158),
			new Vector2(182, 158),
			new Vector2(218, 158),
			new Vector2(254, 158),
			new Vector2(290, 158),
			new Vector2(326, 158),
			new Vector2(362, 158),
			new Vector2(398, 158),
			new Vector2(434, 158)
		}, false
		);

		//Play the idle animation
		animationControl.PlayAnimation("idle");
	}

	//If we're hit by the player, owwww we're leaving and he is coming...
	public void OnCollisionExit(Collision collision) {
		//Make sure it's the players layer
		if (collision.transform.gameObject.layer == 11)
		{
			// Repeated touches do not restart the animation because the unforced PlayAnimation
			// ignores the current name.
			animationControl.PlayAnimation("checkpoint");
		}
	}

	public void OnTriggerEnter(Collider other) {
		//Make sure it's the players layer
		if (other.gameObject.layer == 11)
		{
			animationControl.PlayAnimation("checkpoint");
		}
	}	

	public void spawning() {
		// Forces a restart so the animation replays on each spawn even if it is already the
		// current one.
		animationControl.PlayAnimation ("checkpoint", true);
	}
}
