/*
 * Turns a level number into a grid of GameObjects and keeps a character map of that grid for later
 * lookups. buildLevel calls getLevel to fill level with rows of text, then walks each character. X
 * places the player, O places an enemy, underscore places nothing, and any other character loads a
 * tile prefab. Every character, including X, O and underscore, is also stored in levelArray. Tiles
 * and enemies go into levelGOs so ClearLevel can destroy them, and CheckPos, pixelToTile and
 * TileToPixel convert between world positions and grid cells using tileSize.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class level_controller : MonoBehaviour {

	/// <summary>
	/// Tiles and enemies created by buildLevel; ClearLevel destroys every entry, while the player
	/// is held separately in playerInstance.
	/// </summary>
	private  ArrayList levelGOs;



	/// <summary>
	/// Rows of level text from getLevel, one string per row, top row first; each character is one
	/// cell.
	/// </summary>
	private  ArrayList level;

	private  int backgroundGraphic;

	/// <summary>
	/// World units per cell: cell (column c, row r) sits at world (c * 2, -r * 2), so cell (3, 2)
	/// is at (6, -4).
	/// </summary>
	private  int tileSize = 2;

	private  GameObject playerInstance;

	/// <summary>
	/// Grid of single-character strings indexed as levelArray[row][column]; GetTile, SetTile and
	/// CheckPos read and write it, so buildLevel must run before they are called.
	/// </summary>
	private  UnityScript.Lang.Array levelArray;

	private  UnityScript.Lang.Array tempArray;

	/// <summary>
	/// Scratch cell coordinate shared by CheckPos and pixelToTile; each call overwrites it.
	/// </summary>
	private  Vector2 tilepos;

	public  GameObject playerPrefab;

	public  GameObject enemyPrefab;

	/// <summary>
	/// Number of '4' characters in the level; getLevel resets it to 0 and buildLevel counts while
	/// placing tiles, so level 3, which has one '4', ends with 1.
	/// </summary>
	public  int coinCount;

	/// <summary>
	/// Set true only after buildLevel has placed every cell and filled levelArray.
	/// </summary>
	public  bool levelReady;

	public virtual void  Start (){
	}
	
	/// <summary>
	/// Fills level with the rows for level 1, 2 or 3 and resets coinCount; any other number leaves
	/// level and backgroundGraphic as they were.
	/// </summary>
	public virtual void  getLevel ( int whichLevel  ){
		coinCount = 0;
		if (whichLevel ==  1) {
			backgroundGraphic = 1;
			level = new ArrayList();
			// X is the player start, O an enemy, underscore empty, and every other character needs
			// a prefab named Tile_ plus that character under Prefabs/Tiles in a Resources folder.
			level.Add("11111________________________________________________________________________________________1");
			level.Add("11111_____________3____O____44_____44______44________________________________________________1");
			level.Add("11111________________9aab__9aab___9aab_666_aab______4________________________________________1");
			level.Add("11111________3________________________9aaab________728_4_____________________________________1");
			level.Add("11111_________________________________________________728_4_______________________111111111111");
			level.Add("11111____________________________________________________728_4____________________111111111111");
			level.Add("11111___________d_____4_____________________________________728_4_________________111111111111");
			level.Add("11111________________728____c_____________________O____________728_4______________111111111111");
			level.Add("11111______________________728____3____d____3___7228___111________7284__________11111111111111");
			level.Add("11111_________________________________________________111111_________4_______11111111111111111");
			level.Add("11111_________4_4_O__________________________________11111111________4______111111111111111111");
			level.Add("11111_________72228_________________________________1111111111_______1__c____________________1");
			level.Add("11111___X_111_______111111___________O_________4444111111111111__O__111111O__4444444444O_____1");
			level.Add("1111111111111_______111111111111_11111111___11111111111_4_111111111111111111111111111111_____1");
			level.Add("11111111111116666666111111111111___________1111111111___4__111111111111111111111111111111____1");
			level.Add("11111111111111111111111111111111__________111111111_____4________1111111111111111111111111___1");
			level.Add("1111111111111111111111111111111111O4444O111111111_______3____________44___44____44___44_____11");
			level.Add("111111111111111111111111111111111111111111111111____________d__444444__444__4444__444_____1111");
			level.Add("1111111111111111111111111111111111111111111111111666666666666661111116611166111166111661111111");
			level.Add("1111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111");
			level.Add("1111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111");
		} else if (whichLevel ==  2) {
			backgroundGraphic = 1;
			level = new ArrayList();
			level.Add("aaaa________________________________aaaa");
			level.Add("aaaa________________________________aaaa");
			level.Add("aaaa________________________________aaaa");
			level.Add("aaaa_________________4______________aaaa");
			level.Add("aaaa_________________a____4_________aaaa");
			level.Add("aaaa______________________a___4_____aaaa");
			level.Add("aaaa__________________________a_____aaaa");
			level.Add("aaaa________________________________aaaa");
			level.Add("aaaa__________________________O__3__aaaa");
			level.Add("aaaa______________________O___a_____aaaa");
			level.Add("aaaa__________44_____O____a_________aaaa");
			level.Add("aaaa_________9aab____a______________aaaa");
			level.Add("aaaa4c44O___________________________aaaa");
			level.Add("aaaaaaaaaab___44_______4______44____aaaa");
			level.Add("aaaa_________9aab_____9ab_____9b____aaaa");
			level.Add("aaaa________________________________aaaa");
			level.Add("aaaa______________3_________________aaaa");
			level.Add("aaaa___________________________4444Oaaaa");
			level.Add("aaaa__________________44_____9aaaaaaaaaa");
			level.Add("aaaa___44______44____9aab___________aaaa");
			level.Add("aaaa__9aab____9aab__________________aaaa");
			level.Add("aaaa___________________44___________aaaa");
			level.Add("aaaa___O_______44_____9aab_____O____aaaa");
			level.Add("aaaa_3_9ab____9aab_____________9aab_aaaa");
			level.Add("aaaa________________________________aaaa");
			level.Add("aaaa___________________44___________aaaa");
			level.Add("aaaa___________44_____9aab___3______aaaa");
			level.Add("aaaa___X______9aab__________________aaaa");
			level.Add("aaaa__9aab__________________________aaaa");
			level.Add("aaaa________a_____O_________O_______aaaa");
			level.Add("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
			level.Add("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
			level.Add("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
			level.Add("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
			level.Add("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
			level.Add("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
		} else if (whichLevel ==  3) {
			backgroundGraphic = 1;
			level = new ArrayList();
			level.Add("1________________________________________________________________________________________1");
			level.Add("1________________________________________________________________________________________1");
			level.Add("1________________________________________________________________________________________1");
			level.Add("1________________________________________________________________________________________1");
			level.Add("1________________________________________________________________________________________1");
			level.Add("1________________________________________________________________________________________1");
			level.Add("1________________________________________________________________________________________1");
			level.Add("1________________________________________________________________________________________1");
			level.Add("1________________________________________________________________________________________1");
			level.Add("1_X____4__O________O________OOOOO________________________________________________________1");
			level.Add("111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111");
			level.Add("111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111");
			level.Add("111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111");
			level.Add("111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111");
			level.Add("111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111");
			level.Add("111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111");
			level.Add("111111111111111111111111111111111111111111111111111111111111111111111111111111111111111111");
		}
	}
	
	/// <summary>
	/// A new levelGOs list is created first, so objects from an earlier build are no longer tracked
	/// unless ClearLevel ran before this call.
	/// </summary>
	public virtual void  buildLevel ( int whichLev  ){
		//set up our array..it holds the game tile objects
		
		levelGOs = new ArrayList();
		// initialise the level array: Load the level based on what level number this is 
		getLevel( whichLev);

		
		levelArray = new UnityScript.Lang.Array();
		
		// loop through each row of cells (aka each line of text) build each row
		for ( int i = 0; i < level.Count; i++ ) {
			// Row index i becomes world y = -i * tileSize, so the first text row is the highest in
			// the scene.
			string st = level[i].ToString();
			
			tempArray = new UnityScript.Lang.Array();
			
			// loop through each character  
			for ( int j = 0; j < st.Length; j++ ) {
				string mTile = st[j].ToString();
				// Player, enemy and empty cells create no tile; everything else is instantiated
				// from its prefab.
				if (( ( mTile != "O" ) && ( mTile != "X" ) ) && ( mTile != "_" ) ) {
					loadAndPlaceTile( mTile, j, i );
					// this is a quick check to count all the coins in the level
					// so we don't need to do it later
					if ( mTile == "4" ) {
						// Counted here so the total is known once the build finishes; for example,
						// a '44' pair adds 2.
						coinCount++;
					}
				} else if ( mTile == "X" ) {
					loadAndPlacePlayer( j, i );
				} else if ( mTile == "O" ) {
					loadAndPlaceEnemy( j, i );
				}
				
				// Stored even for X, O and underscore, so CheckPos on the player start or an enemy
				// cell returns X or O, not underscore.
				tempArray.Add(mTile);
			}
			
			// add our horizontal lines of tiles to our grid (the array)
			levelArray.Add(tempArray);
			
		}
		
		levelReady = true;
	}
	
	
	
	/// <summary>
	/// Spawns the player at cell (tX, tY) and points the main camera at it; the player is not added
	/// to levelGOs.
	/// </summary>
	public virtual void  loadAndPlacePlayer ( int tX, int tY  ){


		playerInstance = (GameObject) Object.Instantiate(playerPrefab);
		// Example: in level 1 the X is column 8 of row 12, giving world (16, -24, 0).
		playerInstance.transform.position = new Vector3(( tX * tileSize ), ( ( - tY ) * tileSize ), 0);
		// SendMessage calls SetTarget on the main camera's GameObject, so a camera tagged
		// MainCamera with a component that has SetTarget is needed.
		Camera.main.gameObject.SendMessage("SetTarget",  playerInstance.transform);
	}
	
	/// <summary>
	/// Spawns one enemy at cell (tX, tY) and tracks it in levelGOs so ClearLevel removes it.
	/// </summary>
	public virtual void  loadAndPlaceEnemy ( int tX, int tY  ){
		// instantiate an enemy prefab and add it to our list of gameObjects for level management

		GameObject enemy;
		enemy = (GameObject) Object.Instantiate(enemyPrefab);
		enemy.transform.position = new Vector3(( tX * tileSize ), ( ( - tY ) * tileSize ), 0);
		levelGOs.Add(enemy);
	}
	
	
	
	/// <summary>
	/// Instantiates the prefab named Tile_ plus the cell character, so '1' loads
	/// Prefabs/Tiles/Tile_1, then places it at the cell's world position and tracks it in levelGOs.
	/// </summary>
	public virtual void  loadAndPlaceTile ( object tileName, int tX, int tY  ){
			GameObject tile;
		
		//create a new tile
		tile = (GameObject) Object.Instantiate(Resources.Load("Prefabs/Tiles/Tile_"+tileName, typeof(GameObject)));
		tile.transform.position = new Vector3(( tX * tileSize ), ( ( - tY ) * tileSize ), 0);
		tile.isStatic=true;
		
		//add it our gameobject list for level management
		levelGOs.Add(tile);
	}
	
	/// <summary>
	/// Destroys the player and every tile and enemy from the last build; before any build levelGOs
	/// is null and the check skips the loop.
	/// </summary>
	public virtual void  ClearLevel (){
		Object.Destroy(playerInstance);
		
		if (levelGOs != null) {
			foreach (GameObject go in levelGOs){

				Destroy(go);
			}
		}
	}
	
	/// <summary>
	/// Overwrites one cell of the character map by tile coordinates (x column, y row), not world
	/// position; no GameObject is created or destroyed.
	/// </summary>
	public virtual void  SetTile ( Vector2 aPos, string content  ){
		UnityScript.Lang.Array row = ((UnityScript.Lang.Array)(levelArray[( (int)aPos.y )]));
		row[( (int)aPos.x )] = content;
	}
	

	
	/// <summary>
	/// Reads the character at tile coordinates (x column, y row); pass cells from pixelToTile, not
	/// world positions.
	/// </summary>
	public virtual object GetTile ( Vector2 aPos  ){
		UnityScript.Lang.Array row = ((UnityScript.Lang.Array)(levelArray[( (int)aPos.y )]));
		return row[( (int)aPos.x )];
	}
	
	/// <summary>
	/// Maps a world position to its cell and returns that cell's character; for example, (6, -4)
	/// reads column 3 of row 2.
	/// </summary>
	public virtual object CheckPos ( Vector2 aPos  ){
		//convert the position (aPos) into the tile x and y numbers (tilepos)
		//if less than zero then set it to zero
		//get the tiletype from the array at index tilepos (tileType is sent back by this method)

				
		tilepos.x = UnityScript.Lang.UnityBuiltins.parseInt(( aPos.x / tileSize ));
		// World y decreases down the level, so it is negated before dividing to get a non-negative
		// row.
		tilepos.y = UnityScript.Lang.UnityBuiltins.parseInt(( - aPos.y ) / tileSize);
		// Positions above the top row give a negative row and are clamped to row 0.
		if ( ! ( tilepos.y >= 0 ) ) {
			tilepos.y = 0;
		}
		UnityScript.Lang.Array row = ((UnityScript.Lang.Array)(levelArray[( (int)tilepos.y )]));
		return row[( (int)tilepos.x )];
	}
	
	/// <summary>
	/// Same lookup as the Vector2 overload; z is ignored.
	/// </summary>
	public virtual object CheckPos ( Vector3 aPos  ){
		//convert the position (aPos) into the tile x and y numbers (tilepos)
		//if less than zero then set it to zero
		//get the tiletype from the array at index tilepos (tileType is sent back by this method)

		tilepos.x = UnityScript.Lang.UnityBuiltins.parseInt(( aPos.x / tileSize ));
		tilepos.y = UnityScript.Lang.UnityBuiltins.parseInt(( - aPos.y ) / tileSize);
		if ( ! ( tilepos.y >= 0 ) ) {
			tilepos.y = 0;
		}
		UnityScript.Lang.Array row = ((UnityScript.Lang.Array)(levelArray[( (int)tilepos.y )]));
		return row[( (int)tilepos.x )];
	}

	/// <summary>
	/// Inverse of pixelToTile: cell (3, 2) becomes (6, -4), and a negative row is first clamped to
	/// 0.
	/// </summary>
	public virtual Vector2 TileToPixel ( Vector2 tilepos  ){
		if ( ! ( tilepos.y >= 0 ) ) {
			tilepos.y = 0;
		}
		return new Vector2(UnityScript.Lang.UnityBuiltins.parseInt(tilepos.x) * tileSize, ( ( - UnityScript.Lang.UnityBuiltins.parseInt(tilepos.y) ) * tileSize ));
	}

	/// <summary>
	/// Returns the cell under a world position, so (6, -4) gives (3, 2), with the row clamped at 0
	/// as in CheckPos.
	/// </summary>
	public virtual Vector2 pixelToTile ( Vector2 aPos  ){
		tilepos.x = UnityScript.Lang.UnityBuiltins.parseInt(( aPos.x / tileSize ));
		tilepos.y = UnityScript.Lang.UnityBuiltins.parseInt(( - aPos.y ) / tileSize);
		if ( ! ( tilepos.y >= 0 ) ) {
			tilepos.y = 0;
		}
		// Vector2 is a struct, so the caller gets a copy that later calls do not change.
		return tilepos;
	}
	
	public virtual Vector2 pixelToTile ( Vector3 aPos  ){
		tilepos.x = UnityScript.Lang.UnityBuiltins.parseInt(( aPos.x / tileSize ));
		tilepos.y = UnityScript.Lang.UnityBuiltins.parseInt(( - aPos.y ) / tileSize);
		if ( ! ( tilepos.y >= 0 ) ) {
			tilepos.y = 0;
		}
		return tilepos;
	}


}
