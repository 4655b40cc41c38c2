// The start: plays the engine's part. It loads the main menu and presses space; then, in place of
// the engine's physics, the player touches every orb of level 1 and runs into a death tile until
// the game is over. The console shows what the game draws and plays, and each scene loaded.
using System.Linq;
using UnityEngine;

scenes.Register();
Application.LoadLevel("Main Menu");
Engine.Run(0.1f);
//Start the game
Engine.Press("space");
Engine.Run(1);
//Take every orb of level 1, one a frame; level 2 follows 2 s after the last
foreach (GameObject orb in scenes.With(typeof(pickup)))
{
	scenes.Touch(orb);
	Engine.Run(0.02f);
}
Engine.Run(3);
//Three lives lost, each after the respawn; the main menu loads 4 s after the last
for (int life = 0; life < 3; life++)
{
	scenes.Hit(scenes.With(typeof(instant_death_object)).First());
	Engine.Run(3);
}
Engine.Run(2);
