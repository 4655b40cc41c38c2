using UnityEngine;

/// <summary>
/// Holds one named animation as a list of UV offsets and steps through them one frame per advance.
/// </summary>
[System.Serializable]
public class animation2d
{
	public string animName;
	//Animation offsets
	public System.Collections.ArrayList offsetList = new System.Collections.ArrayList();
	//Speed of the animation
	public float updateTime;

	//Keep track of the current frame
	private int currentFrame = 0;
	//Does this animation loop
	private bool loopAnim;
	//How many frames are in this animation
	private int totalOffset = 0;

	//Init function
	public animation2d(string aName, float updateTimeSecs, bool doesLoop)
	{
		animName = aName;
		updateTime = updateTimeSecs;
		currentFrame = 0;
		loopAnim = doesLoop;

		//Setup arrays
		offsetList = new System.Collections.ArrayList();
		totalOffset = 0;
	}

	//Add a frame
	public virtual void addFrame(Vector2 anOffset)
	{
		offsetList.Add(anOffset);
		totalOffset++;
	}

	//Advance a frame
	public virtual void advanceFrame()
	{
		currentFrame++;
		
		//Make sure we're not at the end
		if (currentFrame >= totalOffset)
		{
			if (loopAnim)
				currentFrame = 0;
			else
				currentFrame = totalOffset - 1;
		}
	}

	//Return the U offset of the current frame
	public virtual float GetU()
	{
		//Make sure that we actually have a offsets to return
		if (totalOffset == 0)
			return 0;
		
		// The list stores boxed Vector2 values, so every frame added must be a Vector2 or this
		// cast fails.
		return ((Vector2)(offsetList[currentFrame])).x;		
	}

	//Return the V
	public virtual float GetV()
	{
		if (totalOffset == 0)
			return 0;
		
		return ((Vector2)(offsetList[currentFrame])).y;		
	}

	//Return the currentframes
	public virtual int GetCurrentFrame()
	{
		// Returns a one-based frame number, so the first frame reports 1.
		return currentFrame + 1;
	}

	//Set this to loop
	public virtual void SetLoop(bool doesLoop)
	{
		loopAnim = doesLoop;
	}

	//Set the current frame back to the beginning
	public virtual void RewindAnim()
	{
		currentFrame = 0;
	}

	public virtual float GetTime()
	{
		return updateTime;
	}
}
