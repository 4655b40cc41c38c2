/*
 * Each frame, checks whether the key named by whichKey was just pressed and, if so, loads the
 * scene named sceneToLoad.
 */
using UnityEngine;

[System.Serializable]
public class loadSceneWhenKeyPressed : MonoBehaviour {

	public  string sceneToLoad = "Empty Game";

	public  string whichKey = "space";

	public virtual void  Update (){
		if ( Input.GetKeyDown(whichKey) ) {
			Application.LoadLevel(sceneToLoad);
		}
	}
}
