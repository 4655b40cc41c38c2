using UnityEngine;

[System.Serializable]
public class moving_platform_controller : MonoBehaviour {

	public  Vector3 targetA;

	public  Vector3 targetB;

	public  float platformMoveSpeed = 0.1f;
	
	public  bool isVertical = true;

	public  float platPos;

	public virtual void  Start (){
		// Layer 16 is set at Start, so any layer chosen in the editor is replaced.
		gameObject.layer = 16;
		//randomise the speed of the platform,
		//so you won't have multiple platforms moving in sync
		platformMoveSpeed = ( platformMoveSpeed + Random.Range(0.01f, 0.2f) );
		//store the position of the platform
		//we'll use this to create an offset to move the platform up/down or left right
		targetA = transform.position;
		targetB = transform.position;
		
		//if vertical platform then move up or down
		if ( isVertical ) {
			// The platform swings 4 units each side of its start point, 8 units from end to end.
			targetA.y = ( transform.position.y + 4 );
			targetB.y = ( transform.position.y - 4 );
		} else {
			//else platform then move left or right
			targetA.x = ( transform.position.x + 4 );
			targetB.x = ( transform.position.x - 4 );
		}
	}
	
	public virtual void  FixedUpdate (){
		// platPos runs from 0 to 1 along a cosine; at speed 0.1 one full swing takes 10 seconds,
		// starting at targetA.
		platPos = Mathf.Cos(( ( Time.time * platformMoveSpeed ) * ( 2 * Mathf.PI ) ) ) * 0.5F + 0.5F;
		transform.position = ( targetA * platPos ) + ( targetB * ( 1 - platPos ) );
		Vector3 pos = transform.position;
		// Keeps the platform on the z = 0 plane.
		pos.z = 0;
		transform.position = pos;
	}
}
