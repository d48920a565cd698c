/// <summary>
/// タイトルメニューの効果音番号 (FxSoundPlayer の番号と同じ)。
/// SELECT はカーソル移動、RELEASE は決定、CANCEl は戻る。
/// </summary>
public enum TITLE_SOUND {
	SELECT = 25,	//MENU_MOVE
	RELEASE = 20,	//MENU_SELECT
	CANCEl = 26,	//MENU_CANCEL
}
