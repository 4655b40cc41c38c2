using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's two scenes and its prefabs, set up as the engine's scene files would hold them (the
/// art is blank), and the player's contacts, sent as the engine's physics would send them.
/// </summary>
public static class scenes {

	//Put the scenes under their names
	public static void Register () {
		Engine.Scene("Main Menu", MainMenu);
		Engine.Scene("Empty Game", EmptyGame);
	}

	public static void MainMenu () {
		MainCamera();
		//Space loads the game
		new GameObject("Menu").AddComponent<loadSceneWhenKeyPressed>();
	}

	public static void EmptyGame () {
		//The camera follows and fades
		GameObject cam = MainCamera();
		cam.AddComponent<camera_controller>();
		cam.AddComponent<camera_fade>();
		//The game object with the level
		GameObject game = new GameObject("Game");
		level_controller level = game.AddComponent<level_controller>();
		Game_Controller control = game.AddComponent<Game_Controller>();
		control.levelControl = level;
		control.backgroundGFX = Sprite("Background");
		control.gameOverMessageSprite = Sprite("Game Over Message");
		control.enableBackgroundScrolling = true;
		game.AddComponent<AudioSource>().clip = new AudioClip { name = "game over music" };
		//The player and the enemy
		GameObject player = Prefab("Player", null, typeof(player_controller), typeof(Rigidbody), typeof(Collider), typeof(AudioSource));
		player_controller controller = (player_controller)player.GetComponent(typeof(player_controller));
		controller.pickUpSound = new AudioClip { name = "orb" };
		controller.hitSound = new AudioClip { name = "hit" };
		controller.gameOverSound = new AudioClip { name = "game over" };
		level.playerPrefab = player;
		level.enemyPrefab = Prefab("Enemy", null, typeof(instant_death_object), typeof(Collider));
		//The tiles that do more than stand; the others are blank placeholders
		Prefab("Tile_4", "Prefabs/Tiles/Tile_4", typeof(pickup), typeof(Collider));
		Prefab("Tile_6", "Prefabs/Tiles/Tile_6", typeof(instant_death_object), typeof(Collider));
		GameObject flag = Prefab("Tile_3", "Prefabs/Tiles/Tile_3", typeof(checkpoint), typeof(Collider));
		flag.AddComponent<animation_controller>().spriteMaterial = new Material { mainTexture = new Texture2D(512, 512) };
		Prefab("Tile_c", "Prefabs/Tiles/Tile_c").AddComponent<moving_platform_controller>().isVertical = false;
		Prefab("Tile_d", "Prefabs/Tiles/Tile_d", typeof(moving_platform_controller));
	}

	//The main camera
	public static GameObject MainCamera () {
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, -10);
		return cam;
	}

	//A blank sprite in the scene
	static GameObject Sprite (string name) {
		return new GameObject(name).AddComponent<MeshRenderer>().gameObject;
	}

	//A prefab kept out of the scene, under its Resources path if it has one
	static GameObject Prefab (string name, string path, params System.Type[] parts) {
		GameObject prefab = new GameObject(name);
		foreach (System.Type part in parts)
			prefab.AddComponent(part);
		return Engine.Prefab(prefab, path);
	}

	//The scene's objects that have that script
	public static List<GameObject> With (System.Type script) {
		return Engine.Objects.Where(go => go.GetComponent(script)).ToList();
	}

	public static GameObject Player () {
		return GameObject.FindGameObjectWithTag("Player");
	}

	//The player touches a trigger, and both hear of it
	public static void Touch (GameObject other) {
		other.SendMessage("OnTriggerEnter", Player().GetComponent(typeof(Collider)));
		Player().SendMessage("OnTriggerEnter", other.GetComponent(typeof(Collider)));
	}

	//The player runs into a solid object
	public static void Hit (GameObject other) {
		other.SendMessage("OnCollisionEnter", new Collision { gameObject = Player() });
	}
}
