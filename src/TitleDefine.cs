/// <summary>
/// タイトル画面の状態と演出ステップの番号。switch の case に使うので const。
/// 演出ステップは 0 から1つずつ進む順番。
/// </summary>
public static class TitleDefine {

	//TitleLogo の状態
	public const int TITLE_T_IDLE = 0;
	public const int TITLE_T_CHANGE = 1;

	//タイトル演出のステップ (TitleLogo, TitleManagerNew)
	public const int DIRECTION_LOGO_FADEIN = 0;
	public const int DIRECTION_LOGO_FADEOUT = 1;
	public const int DIRECTION_DOOR_OPEN = 2;
	public const int DIRECTION_TITLE_FADEIN = 3;
	public const int DIRECTION_GAME_START = 4;
	public const int DIRECTION_OPTION = 5;
	public const int DIRECTION_EXIT = 6;
	public const int DIRECTION_CURSOR_IN = 7;

	//TitleMainMenu のメニュー表示ステップ
	public const int DIRECTION_ACT_TITLE_LOGO = 0;
	public const int DIRECTION_ACT_GAMESTART = 1;
	public const int DIRECTION_ACT_OPTION = 2;
	public const int DIRECTION_ACT_QUIT = 3;

	//TitleManagerNew の titleState (0 はイントロ中)。TitleControl は 1 をメインメニュー、
	//3 をキャラ選択として見る。
	public const int OPTION_STATE_IDLE = 1;
	public const int TITLE_SELECT_CHAR = 3;		//SetTitle の引数ではゲーム開始
	public const int TITLE_CHARACTERSELECT = 4;
	public const int TITLE_OPTION_IN_BACK = 5;

	//TitleManagerNew.SetTitle の引数 (TitleControl が 1, 2, 3 で呼ぶ)
	public const int TITLE_FIRST_STEP = 1;		//メインメニューに戻る
	public const int TITLE_GAME_START = 2;

	//メインメニューの項目 (TitleControl の menuIndex)
	public const int STATE_GAME_START = 0;
	public const int STATE_OPTION = 1;
	public const int STATE_EXIT = 2;

	//キャラ選択のカーソル。左の少女が最初。
	public const int SELECT_GIRL = 0;
	public const int SELECT_KANGRIM = 1;

	//TitleHero.SetMove : 2 は下に降りてロビーの位置へ
	public const int HERO_ACT_MOVE_LOBBY = 2;

	//CameraShake.StartMoveCamera の移動タイプ : 0 は最初の座標から目標へ
	public const int CAMERA_MOVE_PART = 0;
}
