/// <summary>
/// The state of the running game, shared by the game's scripts. Some scripts name one
/// state in two ways, so those names are aliases of the same value.
/// </summary>
public class PlayPref {

	public enum GameStatus {
		GameStarted,
		FreeDrivingStart,
		LevelComplete,
		ParkingNotComplete,
		AllPauseGame,
		PAUSE,
		STAGE,
		GAMEOVER,
		MISSIONCOMPLETE,
		GAMECOMPLETE,
		PLAY = GameStarted,
		DRIVEMODE = GameStarted,
		FREEMODE = FreeDrivingStart,
		LEVELCOMPLETE = LevelComplete,
		ParkingComplete = LevelComplete
	}

	public static GameStatus gameState;
	public static GameStatus preGameState;

	// Set while a menu, the settings or the store is open.
	public static bool isMenu;
	public static bool isSettings;
	public static bool isStore;
}
