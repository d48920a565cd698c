/// <summary>
/// FxSoundPlayer.PlayFxSound に渡す効果音番号 (FxSoundPlayer の番号と同じ)。
/// </summary>
public enum KoreannaFxSoundDefine {
	FX_SLIDE_DOOR_OPEN_01 = 18,		//DOOR_SLIDE
	FX_SLIDE_DOOR_CLOSE_01 = 19,	//DOOR_CLOSE
	FX_SELECTION = 20,				//MENU_SELECT
}
