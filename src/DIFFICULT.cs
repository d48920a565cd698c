/// <summary>
/// Difficulty as stored in PlayerPrefs "DIFFICULT" (MainMenuMandara): easy -1, normal 0, hard 1.
/// </summary>
public enum DIFFICULT {
	EASY = -1,
	NORMAL = 0,
	HARD = 1,
}
