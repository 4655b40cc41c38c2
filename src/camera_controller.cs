using UnityEngine;

[System.Serializable]
[AddComponentMenu("Cameras/2d Camera")]
public class camera_controller : MonoBehaviour {
	//The target to follow
	public Transform target;
	//How far above the target should we be
	public float height;
	//How fast to move / lock to the target
	public float smooth = 0.5f;
	//How far ahead of the player to look
	public float lookAheadScale;
	//How far zoomed in we are. (Size of the camera)
	public int orthoSize = 12;

	//Where we want the camera to go
	private Vector3 wantedPosition;

	//Stop following
	private bool freeze;

	//Set a new target
	public virtual void SetTarget(Transform aTarg)
	{
		//Assign target
		target = aTarg;
		//Set the Z position to what the targets are, with -10 to offset
		wantedPosition.z = target.position.z - 10;
		//Set our orthSize to our given size
		camera.orthographicSize = orthoSize;
	}

	//Used to stop following the user
	public virtual void HoldCamera()
	{
		freeze = true;
	}

	//Used to use the follow cam again
	public virtual void ReleaseCamera()
	{
		freeze = false;
	}

	/// <summary>
	/// Runs in LateUpdate so the follow uses the target's position after it has moved this frame.
	/// </summary>
	public void LateUpdate () {
		//Make sure we have a target, and make sure we're not frozen
		if (target == null || freeze)
			return;
		
		//Copy the x and y position
		wantedPosition.x = target.position.x;
		wantedPosition.y = target.position.y + height;

		//Make the camera look ahead of the user
		wantedPosition.x = wantedPosition.x + (target.rigidbody.velocity.x * lookAheadScale);
		
		//Lerp between the current position, to the wanted position, at the smooth + deltaTime speed
		transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * smooth);
	}
}
