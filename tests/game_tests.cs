using System.Linq;
using UnityEngine;
using Xunit;

// The engine is static, so the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game, run through the scripts by the stand-in's frame loop
public class game_tests {

	//A scene with nothing in it yet
	static void Empty () {
		// A scene that builds nothing, so loading it only ends the earlier objects and prints its
		// load line.
		Engine.Scene("Test", () => { });
		Application.LoadLevel("Test");
	}

	//The example's game scene, level 1 built
	static Game_Controller Game () {
		scenes.Register();
		Application.LoadLevel("Empty Game");
		// 0.3 s is 15 frames, enough for the Starts to run and level 1 to be built before the
		// tests look at it.
		Engine.Run(0.3f);
		// The first component of that type across the scene's objects, or null when there is none.
		return (Game_Controller)Object.FindObjectOfType(typeof(Game_Controller));
	}

	//A sprite on a blank 256 x 256 sheet
	static animation_controller Sprite () {
		animation_controller sprite = new GameObject("Sprite").AddComponent<animation_controller>();
		// The 256-pixel sheet sets the UV unit: 32 pixels is 32/256 = 0.125, which the scale
		// checks below expect.
		sprite.spriteMaterial = new Material { mainTexture = new Texture2D(256, 256) };
		sprite.spriteWidth = 32;
		sprite.spriteHeight = 32;
		return sprite;
	}

	/// <summary>
	/// Reading renderer.material gives that renderer its own copy the first time, so later reads
	/// see the same offset.
	/// </summary>
	static Vector2 Offset (Component c) {
		return c.renderer.material.mainTextureOffset;
	}

	/// <summary>
	/// Three decimal places, since eased float positions never land exactly on the traced values.
	/// </summary>
	static void Near (Vector3 expected, Vector3 actual) {
		Assert.Equal(expected.x, actual.x, 3);
		Assert.Equal(expected.y, actual.y, 3);
		Assert.Equal(expected.z, actual.z, 3);
	}

	[Fact]
	public void Start_builds_level_one_and_fades_in () {
		Game_Controller game = Game();
		Assert.Equal(63, scenes.With(typeof(pickup)).Count);
		Assert.Equal(new Vector3(16, -24, 0), scenes.Player().transform.position);
		Assert.Same(scenes.Player().transform, ((camera_controller)Camera.main.GetComponent(typeof(camera_controller))).target);
		// Skip(1) leaves out the first drawn item, the camera's black overlay, which draws first
		// because the camera is the scene's first object. At 2 alpha a second it clears in 0.5 s,
		// so after Run(1) only the labels remain.
		Assert.Equal(new[] { "Energy orbs: 0", "Lives: 3" }, Engine.Drawn.Skip(1));
		Assert.False(game.gameOverMessageSprite.renderer.enabled);
		Engine.Run(1);
		Assert.Equal(new[] { "Energy orbs: 0", "Lives: 3" }, Engine.Drawn);
	}

	//Takes every orb in the level, one a frame
	static void TakeAll () {
		foreach (GameObject orb in scenes.With(typeof(pickup))) {
			scenes.Touch(orb);
			Engine.Run(0.02f);
		}
	}

	[Fact]
	public void Orbs_count_up_and_the_last_leads_to_the_next_level () {
		Game_Controller game = Game();
		GameObject orb = scenes.With(typeof(pickup))[0];
		scenes.Touch(orb);
		Engine.Run(0.02f);
		Assert.Contains("Energy orbs: 1", Engine.Drawn);
		// The orb sound prints during Touch, before the frame; the frame then prints the changed
		// screen last, so the sound is second from the end.
		Assert.Equal("Sound: orb", Engine.Printed[^2]);
		// The implicit bool is false once the frame's end has taken the destroyed orb out.
		Assert.False(orb);
		TakeAll();
		// 1.9 s and then 0.2 s straddle the 2 s wait before the next level loads: still level 1
		// with 63 taken, then level 2 with 31 orbs.
		Engine.Run(1.9f);
		Assert.Contains("Energy orbs: 63", Engine.Drawn);
		Engine.Run(0.2f);
		Assert.Equal(31, scenes.With(typeof(pickup)).Count);
		// Raising totalLevels to 3 lets a third level build, with one orb; the pass after it wraps
		// back to level 1.
		game.totalLevels = 3;
		TakeAll();
		Engine.Run(2.1f);
		Assert.Single(scenes.With(typeof(pickup)));
		//Past totalLevels it is level 1 again
		TakeAll();
		Engine.Run(2.1f);
		Assert.Equal(63, scenes.With(typeof(pickup)).Count);
		Assert.Contains("Energy orbs: 0", Engine.Drawn);
	}

	[Fact]
	public void A_lost_life_respawns_at_the_touched_checkpoint_and_fades_in () {
		Game();
		GameObject flag = scenes.With(typeof(checkpoint))[0];
		player_controller player = (player_controller)scenes.Player().GetComponent(typeof(player_controller));
		scenes.Touch(flag);
		scenes.Hit(scenes.With(typeof(instant_death_object))[0]);
		// respawnTime is 2 s, so at 1.9 s the player is still dead and the next 0.2 s passes the
		// Invoke's due time.
		Engine.Run(1.9f);
		Assert.Contains("Lives: 2", Engine.Drawn);
		Assert.True(player.IsDead());
		Engine.Run(0.2f);
		Assert.False(player.IsDead());
		Assert.Equal(flag.transform.position, player.transform.position);
		//The checkpoint replays from its start
		Assert.Equal(new Vector2(110 / 512f, 1 - 158 / 512f), Offset(flag.transform));
		Engine.Run(1);
		Assert.Equal(new[] { "Energy orbs: 0", "Lives: 2" }, Engine.Drawn);
	}

	[Fact]
	public void The_last_life_ends_the_game_and_loads_the_main_menu () {
		Game_Controller game = Game();
		for (int life = 0; life < 3; life++) {
			scenes.Hit(scenes.With(typeof(instant_death_object))[0]);
			// 3.9 s covers the 2 s respawn each time. After the third hit the menu loads 4 s
			// later, so the last load is still the game scene until the 0.2 s below crosses it.
			Engine.Run(3.9f);
		}
		Assert.True(game.gameOverMessageSprite.renderer.enabled);
		Assert.Contains("Sound: game over music", Engine.Printed);
		Assert.Contains("Sound: game over", Engine.Printed);
		Assert.Equal("Loaded scene Empty Game", Engine.Printed.Last(line => line.StartsWith("Loaded")));
		Engine.Run(0.2f);
		Assert.Equal("Loaded scene Main Menu", Engine.Printed.Last(line => line.StartsWith("Loaded")));
	}

	[Fact]
	public void Hits_orbs_and_the_background_stand_still_while_the_player_is_dead () {
		Game_Controller game = Game();
		GameObject orb = scenes.With(typeof(pickup))[0];
		GameObject death = scenes.With(typeof(instant_death_object))[0];
		scenes.Hit(death);
		Engine.Run(0.02f);
		Vector2 offset = Offset(game.backgroundGFX.transform);
		// A second hit and an orb touch while dead; Lives 2 and the orb still existing show
		// neither counted.
		scenes.Hit(death);
		scenes.Touch(orb);
		Engine.Run(0.5f);
		Assert.Equal(new[] { "Energy orbs: 0", "Lives: 2" }, Engine.Drawn.Skip(1));
		Assert.True(orb);
		Assert.Equal(offset, Offset(game.backgroundGFX.transform));
	}

	[Fact]
	public void The_background_scrolls_with_the_camera () {
		Game_Controller game = Game();
		Engine.Run(1);
		// Holding the camera keeps the position read below equal to the one the background used,
		// whose offset is 0.002 of x and 0.001 of y.
		Camera.main.gameObject.SendMessage("HoldCamera");
		Engine.Run(0.02f);
		Vector3 at = Camera.main.transform.position;
		Assert.NotEqual(0, at.x);
		Assert.Equal(new Vector2(at.x * 0.002f, at.y * 0.001f), Offset(game.backgroundGFX.transform));
	}

	[Fact]
	public void Space_on_the_main_menu_loads_the_game () {
		scenes.Register();
		Application.LoadLevel("Main Menu");
		Engine.Run(0.1f);
		Assert.Null(Object.FindObjectOfType(typeof(Game_Controller)));
		Engine.Press("space");
		// A press lasts only one frame, since each frame clears the pressed keys at its end.
		Engine.Run(0.02f);
		Assert.NotNull(Object.FindObjectOfType(typeof(Game_Controller)));
	}

	[Fact]
	public void The_player_runs_and_jumps_only_while_controlled_and_alive () {
		Game();
		player_controller player = (player_controller)scenes.Player().GetComponent(typeof(player_controller));
		Engine.Axis("Horizontal", 1);
		Engine.Press("Jump");
		Engine.Run(0.02f);
		// Axis 1 times runSpeed 10 gives x 10; the Jump press sets y to jumpSpeed 15.
		Assert.Equal(new Vector3(10, 15, 0), player.rigidbody.velocity);
		player.rigidbody.velocity = Vector3.zero;
		player.isUserControlled = false;
		Engine.Press("Jump");
		Engine.Run(0.02f);
		Assert.Equal(Vector3.zero, player.rigidbody.velocity);
		player.isUserControlled = true;
		player.HitEnemy();
		Engine.Press("Jump");
		Engine.Run(0.02f);
		// The axes are static and would carry into later tests, so it goes back to 0.
		Engine.Axis("Horizontal", 0);
		Assert.Equal(Vector3.zero, player.rigidbody.velocity);
	}

	[Fact]
	public void The_camera_eases_after_its_target_until_held () {
		Empty();
		GameObject cam = scenes.MainCamera();
		camera_controller follow = cam.AddComponent<camera_controller>();
		follow.height = 2;
		follow.lookAheadScale = 1;
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(10, 0, 0);
		target.AddComponent<Rigidbody>().velocity = new Vector3(3, 0, 0);
		cam.SendMessage("SetTarget", target.transform);
		Assert.Equal(12, cam.camera.orthographicSize);
		Engine.Run(0.02f);
		//A hundredth of the way to 2 above the target, looking 3 ahead
		Near(new Vector3(0.13f, 0.02f, -10), cam.transform.position);
		follow.HoldCamera();
		Engine.Run(1);
		Near(new Vector3(0.13f, 0.02f, -10), cam.transform.position);
		follow.ReleaseCamera();
		Engine.Run(0.02f);
		// Released, the easing resumes toward 13 ahead, so x moves on past its held 0.13.
		Assert.True(cam.transform.position.x > 0.2f);
	}

	[Fact]
	public void The_level_map_builds_places_and_converts () {
		Empty();
		scenes.MainCamera();
		level_controller level = new GameObject("Level").AddComponent<level_controller>();
		level.playerPrefab = Engine.Prefab(new GameObject("Player"));
		level.enemyPrefab = Engine.Prefab(new GameObject("Enemy"));
		level.buildLevel(1);
		Assert.True(level.levelReady);
		//Only "4" counts as an orb
		Assert.Equal(63, level.coinCount);
		Assert.Equal(9, Engine.Objects.Count(go => go.name == "Enemy(Clone)"));
		Assert.Equal(new Vector3(16, -24, 0), Engine.Objects.Single(go => go.name == "Player(Clone)").transform.position);
		Assert.Equal("X", level.GetTile(new Vector2(8, 12)));
		level.SetTile(new Vector2(8, 12), "_");
		Assert.Equal("_", level.GetTile(new Vector2(8, 12)));
		Assert.Equal("3", level.CheckPos(new Vector2(36, -2)));
		//A row above the top is row 0
		Assert.Equal("_", level.CheckPos(new Vector3(36, 3, 0)));
		// With tiles 2 units across and y pointing down, 7/2 and 5/2 truncate to tile (3, 2);
		// back, 3*2 and -(2*2) give (6, -4), the tile's corner rather than the first point.
		Assert.Equal(new Vector2(3, 2), level.pixelToTile(new Vector2(7, -5)));
		Assert.Equal(new Vector2(6, -4), level.TileToPixel(new Vector2(3, 2)));
		level.ClearLevel();
		Engine.Run(0.02f);
		// What ClearLevel built is gone after the frame's end; the prefabs were never in the
		// scene, so only the camera and level object remain.
		Assert.Equal(new[] { "Main Camera", "Level" }, Engine.Objects.Select(go => go.name));
	}

	[Fact]
	public void Sprite_animations_step_pause_and_follow_the_editor () {
		Empty();
		animation_controller sprite = Sprite();
		Engine.Run(0.02f);
		// 32/256 on both axes before any animation plays.
		Assert.Equal(new Vector2(0.125f, 0.125f), sprite.renderer.material.mainTextureScale);
		sprite.AddAnimation("walk", 0.2f, new[] { new Vector2(0, 64), new Vector2(32, 64), new Vector2(64, 64) }, false);
		sprite.PlayAnimation("walk");
		Engine.Run(0.1f);
		//Pixels to UV with V flipped; the first step shows the first frame
		Assert.Equal(new Vector2(0, 0.75f), Offset(sprite));
		Assert.Equal("walk", sprite.GetAnimation());
		sprite.PauseAnimation();
		Engine.Run(1);
		Assert.Equal(new Vector2(0, 0.75f), Offset(sprite));
		sprite.unPauseAnimation();
		Engine.Run(0.1f);
		// One more step shows the second frame, 32/256 = 0.125 across.
		Assert.Equal(new Vector2(0.125f, 0.75f), Offset(sprite));
		sprite.PauseAnimation();
		//While not playing, the UVs follow the sprite's fields
		Application.isPlaying = false;
		sprite.spriteX = 64;
		sprite.spriteY = 128;
		sprite.spriteWidth = 64;
		Engine.Run(0.02f);
		Application.isPlaying = true;
		// U is 64/256 = 0.25; V is flipped as 1 - 128/256 = 0.5; the scale is 64/256 and 32/256.
		Assert.Equal(new Vector2(0.25f, 0.5f), Offset(sprite));
		Assert.Equal(new Vector2(0.25f, 0.125f), sprite.renderer.material.mainTextureScale);
	}

	[Fact]
	public void The_animation_test_loops_idle () {
		Empty();
		animation_controller sprite = Sprite();
		sprite.gameObject.AddComponent<animation_test>();
		Engine.Run(0.3f);
		Assert.Equal("idle", sprite.GetAnimation());
		Assert.Equal(33 / 256f, Offset(sprite).x);
		Engine.Run(0.2f);
		//A looping animation wraps to its first frame
		Assert.Equal(1 / 256f, Offset(sprite).x);
	}

	[Fact]
	public void A_checkpoint_plays_once_when_the_player_touches_it () {
		Game();
		GameObject flag = scenes.With(typeof(checkpoint))[0];
		animation_controller sprite = (animation_controller)flag.GetComponent(typeof(animation_controller));
		// A collider whose object is not the player leaves the checkpoint idle.
		flag.SendMessage("OnTriggerEnter", scenes.With(typeof(pickup))[0].GetComponent(typeof(Collider)));
		Assert.Equal("idle", sprite.GetAnimation());
		scenes.Touch(flag);
		Engine.Run(0.3f);
		Assert.Equal("checkpoint", sprite.GetAnimation());
		Assert.Equal(146 / 512f, Offset(sprite).x);
		//It holds its last frame
		Engine.Run(3);
		Assert.Equal(434 / 512f, Offset(sprite).x);
		//Leaving it plays it again unforced, which does not restart it
		flag.SendMessage("OnCollisionExit", new Collision { gameObject = scenes.Player() });
		Engine.Run(0.1f);
		Assert.Equal(434 / 512f, Offset(sprite).x);
	}

	[Fact]
	public void Moving_platforms_swing_four_units_each_side () {
		Empty();
		moving_platform_controller up = new GameObject("Up").AddComponent<moving_platform_controller>();
		moving_platform_controller across = new GameObject("Across").AddComponent<moving_platform_controller>();
		across.isVertical = false;
		up.transform.position = across.transform.position = new Vector3(10, 10, 0);
		// Starting bounds that the first frames overwrite: highs from 0, lows from 99.
		float top = 0, bottom = 99, right = 0, left = 99;
		for (int frame = 0; frame < 500; frame++) {
			Engine.Run(0.02f);
			Assert.Equal(10, up.transform.position.x, 3);
			Assert.Equal(10, across.transform.position.y, 3);
			top = System.Math.Max(top, up.transform.position.y);
			bottom = System.Math.Min(bottom, up.transform.position.y);
			right = System.Math.Max(right, across.transform.position.x);
			left = System.Math.Min(left, across.transform.position.x);
		}
		Assert.Equal(16, up.gameObject.layer);
		// 500 frames is 10 s of swinging; the extremes, rounded to a tenth, lie 4 units either
		// side of 10.
		Assert.Equal(new[] { 14f, 6f, 14f, 6f }, new[] { top, bottom, right, left }.Select(f => (float)System.Math.Round(f, 1)));
	}

	[Fact]
	public void Bord_pins_to_the_bottom_corners_in_front_of_the_camera () {
		Empty();
		GameObject cam = scenes.MainCamera();
		cam.camera.orthographicSize = 6;
		cam.transform.position = new Vector3(10, 5, -10);
		bord left = new GameObject("Left").AddComponent<bord>();
		left.type = 1;
		bord right = new GameObject("Right").AddComponent<bord>();
		right.type = 2;
		Engine.Run(0.02f);
		// At 600 x 450 the aspect is 4/3, so size 6 gives a half width of 8: the edges are x 2 and
		// 18, and the bottom is y 5 - 6 = -1.
		Near(new Vector3(2, -1, -2), left.transform.position);
		Near(new Vector3(18, -1, -2), right.transform.position);
	}

	[Fact]
	public void The_fade_clears_and_darkens_the_screen () {
		Empty();
		GameObject cam = scenes.MainCamera();
		cam.AddComponent<camera_fade>();
		cam.SendMessage("fadeIn");
		Engine.Run(1);
		// fadeIn at 2 alpha a second is clear in 0.5 s, so the 1 s run leaves nothing drawn;
		// fadeOut darkens back to alpha 1 the same way.
		Assert.Empty(Engine.Drawn);
		cam.SendMessage("fadeOut");
		Engine.Run(1);
		Assert.Equal(new[] { "white RGBA(0, 0, 0, 1)" }, Engine.Drawn);
		// GUI.color keeps the last value camera_fade set, since nothing in the frame loop resets
		// it.
		Assert.Equal(new Color(0, 0, 0, 1), GUI.color);
	}
}
