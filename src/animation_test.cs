using UnityEngine;


[System.Serializable]
public class animation_test : MonoBehaviour {

	private animation_controller animationControl;

	// Use this for initialization
	public void Start () {

		//Gather reference to our animation_controller
		animationControl = (animation_controller)this.gameObject.GetComponent(typeof(animation_controller));

		//Do our first add animation functions for the idle animation
		animationControl.AddAnimation("idle", 0.2f, new Vector2[]
						{
							new Vector2(1, 61),
							new Vector2(33, 61)
						}, true
		);

		//Play the idle animation
		animationControl.PlayAnimation("idle");
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
