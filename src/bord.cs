/*
 * At start, moves the object to the bottom-left (type 1) or bottom-right (type 2) screen corner,
 * eight units from the main camera; other types stay put.
 */
using UnityEngine;


[System.Serializable]
public class bord : MonoBehaviour {
	public int type;

	private Camera cam;


	public void Start ()
	{
		//Find the main camera
		cam = GameObject.FindGameObjectWithTag ("MainCamera").camera;
		if (type == 1)
		{
			transform.position = cam.ScreenToWorldPoint(new Vector3(0, 0, 8));
		}
		else if (type == 2)
		{
			transform.position = cam.ScreenToWorldPoint(new Vector3(Screen.width, 0, 8));
		}
	}

}
