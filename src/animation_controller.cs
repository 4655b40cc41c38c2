using UnityEngine;

/// <summary>
/// Draws one sprite from a sprite sheet by setting the material's texture offset and scale; also
/// runs in the editor.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[ExecuteInEditMode]
[System.Serializable]
public class animation_controller : MonoBehaviour {
	//Offset UVs
	private float offsetU = 0.001f;
	private float offsetV = 0.001f;
	//UV size
	private float scaleU = 0.999f;
	private float scaleV = 0.999f;

	//Sprite coordinates, used for the editor
	public float spriteX;
	public float spriteY;
	public float spriteWidth;
	public float spriteHeight;
	//Material for the sprite
	public Material spriteMaterial;
	//Mesh holder
	private Mesh mesh;
	private Vector2[] uvs;
	private MeshFilter aComp;
	private Vector3[] vertices;
	private Camera cam;

	//Current animation time
	private float currentTime = 0;
	//Current animation
	private animation2d currentAnimation;

	//Current animation string
	private string currentAnimationString = "";

	//Our animation list
	private System.Collections.ArrayList animationList = new System.Collections.ArrayList();

	private bool found;
	private Texture2D tex_m;
	private Vector2 result;
	private Vector2 tempuvs;
	private bool doneInit;

	//Start
	public void Start () {	
		//Setup the material
		initSprite();
		//Make a quad from our vertices and UV positions
		updateUVs();
	}

	//Setup the sprite
	public virtual void initSprite()
	{
		//Assign the material to the sprite, used for runtime changes
		if (Application.isPlaying && spriteMaterial)
		{
			renderer.material = spriteMaterial;
		}

		//Cache the current texture
		tex_m = (Texture2D)renderer.material.mainTexture;

		//Convert the pixel coords like widths and heights to the scale 0 to 1f
		tempuvs = PixelToUVSize(new Vector2(spriteWidth, spriteHeight));
		//Add to scaleU and scaleV local vars
		scaleU = tempuvs.x;
		scaleV = tempuvs.y;

		//Done init
		doneInit = true;
	}
	
	//Main Update function
	public void Update () {
		//If we havent done init yet
		if (doneInit == false)
		{
			initSprite();
		}
	
		//If not playing then update the code for the editor
		if (!Application.isPlaying)
		{
			//Convert the current positions to - 0 to 1f values
			tempuvs = PixelToUVPos(new Vector2(spriteX, spriteY));
			//add the current offsets to our local vars
			offsetU = tempuvs.x;
			offsetV = tempuvs.y;

			//Convert the sizes to - 0 to 1f values
			tempuvs = PixelToUVSize(new Vector2(spriteWidth, spriteHeight));
			//Add to scaleU and scaleV local vars
			scaleU = tempuvs.x;
			scaleV = tempuvs.y;
			//Make an update to the sprite to retrieve the latest changes
			updateUVs();
		}
	}

	//Main function to update the offset
	public virtual void updateUVs()
	{
		//If we havent done init yet
		if (doneInit == false)
		{
			initSprite();
		}

		//If we're playing and we have an animation set
		if (Application.isPlaying && currentAnimation != null)
		{
			//Get the U value
			offsetU = currentAnimation.GetU();
			//And the V value
			offsetV = currentAnimation.GetV();
			//Adnvancem the frame
			currentAnimation.advanceFrame();
		}
		
		//Set the material's main texture offsets
		renderer.material.mainTextureOffset = new Vector2(offsetU, offsetV);
		//Set the main textures scale
		renderer.material.mainTextureScale = new Vector2(scaleU, scaleV);
	}

	//Convert a pixel position to 0 to 1f
	public virtual Vector2 PixelToUVPos(Vector2 aPos)
	{
		if (tex_m == null)
			return new Vector2(0,0);

		result = new Vector2(aPos.x / tex_m.width, aPos.y / tex_m.height);

		// V is flipped because texture UVs start at the bottom while the pixel coordinates count
		// from the top; on a 256 high texture, y = 64 gives 0.75.
		result.y = 1.0f - result.y;

		return result;
	}

	//Convert a pixel size to 0 to 1f value
	//If offsets are set to backwards the math needs to be done like below
	public virtual Vector2 PixelToUVSize(Vector2 aPos)
	{
		// Unlike PixelToUVPos this has no null texture check and no flip; a 32 by 32 sprite on a
		// 256 texture gives a scale of 0.125.
		result = new Vector2(aPos.x / tex_m.width, aPos.y / tex_m.height);
		return result;
	}

	//Add an animation to the script
	//Takes a name for the animation, and the offsets of the sprite on the sprite sheet
	//Offsets are in pixel based coordinates
	public virtual void AddAnimation(string aName, float aSpeed, Vector2[] offsetList, bool shouldLoop)
	{
		//Make sure we're init
		if (doneInit == false)
		{
			initSprite();
		}

		//Temporary animation var
		animation2d anim;
		//Create the animation
		anim = new animation2d(aName, aSpeed, shouldLoop);

		//Go through each passed offset
		foreach(Vector2 pixelOffset in offsetList)
		{
			//Convert the pixel offsets to 0 to 1f
			tempuvs = PixelToUVPos(pixelOffset);
			//Add the convert offset to the current animation
			anim.addFrame(tempuvs);
		}

		//Add our passed animation to the list
		animationList.Add(anim);
	}

	//Play an animation based on the name
	public virtual void PlayAnimation(string aName)
	{
		//Make sure we're init
		if (doneInit == false)
		{
			initSprite();
		}

		//If we're trying to play what's already playing then quit
		if (currentAnimationString == aName)
			return;

		//Set found to false at first
		found = false;
		//Go through each animation
		foreach(animation2d anim in animationList)
		{
			//Make sure the names match
			if (anim.animName == aName)
			{
				//It's found so set found to true
				found = true;
				//Set the current animation to our found animation
				currentAnimation = anim;
				//Copy the current animations updateTime to our own
				currentTime = anim.GetTime();
				//Rewind the animation, so it starts at the beginning 
				anim.RewindAnim();
				//Add to or currentAnimationString to keep track
				currentAnimationString = aName;
			}
		}		

		//If the animation wasn't found
		if (!found)
		{
			Debug.Log("animation_controller>ANIMATION NOT FOUND FOR PLAY: " + aName);
			return;
		}

		//Disable our old updateTime so we dont have two updateTimes going at once
		CancelInvoke("updateUVs");
		//Invoke our new updateTime based on the new animations updateTime
		InvokeRepeating ("updateUVs", 0, currentTime);
	}

	//PlayAnimation should force
	public virtual void PlayAnimation(string aName, bool shouldForce)
	{
		if (doneInit == false)
		{
			initSprite();
		}

		//force to reset animation
		if (shouldForce == false && currentAnimationString == aName)
			return;

		//Set found to false at first
		found = false;
		//Go through each animation
		foreach(animation2d anim in animationList)
		{
			//Make sure the names match
			if (anim.animName == aName)
			{
				//It's found so set found to true
				found = true;
				//Set the current animation to our found animation
				currentAnimation = anim;
				//Copy the current animations updateTime to our own
				currentTime = anim.GetTime();
				//Rewind the animation, so it starts at the beginning 
				anim.RewindAnim();
				//Add to or currentAnimationString to keep track
				currentAnimationString = aName;
			}
		}	
		
		//If the animation wasn't found
		if (!found)
		{
			Debug.Log("animation_controller>ANIMATION NOT FOUND FOR PLAY: " + aName);
			return;
		}
		
		//Disable our old updateTime so we dont have two updateTimes going at once
		CancelInvoke("updateUVs");
		//Invoke our new updateTime based on the new animations updateTime
		InvokeRepeating ("updateUVs", 0, currentTime);
	}

	//Get the current animation's name
	public virtual string GetAnimation()
	{
		// Throws if no animation has been played yet.
		return currentAnimation.animName;
	}

	//Pause the currently playing animation
	public virtual void PauseAnimation()
	{
		CancelInvoke("updateUVs");
	}

	//Resume the currently playing animation
	public virtual void unPauseAnimation()
	{
		CancelInvoke("updateUVs");
		InvokeRepeating ("updateUVs", 0, currentTime);	
	}
}
