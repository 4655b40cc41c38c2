/// <summary>
/// The one menu manager; its AppSettings name the main menu scene that game over loads.
/// </summary>
[System.Serializable]
public class MenuManager {
	public static MenuManager Instance = new MenuManager();
	public app_settings AppSettings = new app_settings();

	[System.Serializable]
	public class app_settings {
		public string MainMenuScene = "Main Menu";
	}
}
