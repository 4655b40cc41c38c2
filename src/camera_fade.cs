using UnityEngine;

/// <summary>
/// On the main camera: answers the fadeOut and fadeIn messages by drawing a black screen over the
/// game, from clear to black and back, at fadeSpeed alpha a second. It starts black.
/// </summary>
[System.Serializable]
public class camera_fade : MonoBehaviour {
	//Alpha per second
	public float fadeSpeed = 2;

	//Current and wanted darkness, 1 is black
	private float alpha = 1;
	private float targetAlpha = 1;

	public void fadeOut () {
		targetAlpha = 1;
	}

	public void fadeIn () {
		targetAlpha = 0;
	}

	public void Update () {
		//Move the darkness towards the wanted one
		alpha = Mathf.MoveTowards(alpha, targetAlpha, fadeSpeed * Time.deltaTime);
	}

	public void OnGUI () {
		//Draw black over the whole screen while it shows
		if (alpha > 0)
		{
			GUI.color = new Color(0, 0, 0, alpha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
		}
	}
}
