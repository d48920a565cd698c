/*
 * Holds numeric codes, tuning values and string keys that other classes compare or read by name,
 * plus one settable flag and a linear interpolation helper. Most groups number their codes from 0
 * upward, and several groups reuse the same numbers, so a code only has meaning next to the group
 * it came from.
 */
using UnityEngine;

/// <summary>
/// Shared game-wide constants. Codes are compared by value, so numbers must stay distinct within
/// each group.
/// </summary>
public static class EnvValue {

	//수치 상수 설정
	
	public const int ENEMY_TYPE_DOLL = 0;
	public const int ENEMY_TYPE_TREE = 1;
	public const int ENEMY_TYPE_GOBLIN = 2;
	public const int ENEMY_TYPE_SCHEMA = 3;
	public const int ENEMY_TYPE_HANNYA = 4;
	public const int ENEMY_TYPE_GHOST = 5;
	public const int ENEMY_TYPE_LIGHT = 6;
	/// <summary>
	/// These are static readonly rather than const, so they cannot serve as case labels in a
	/// switch.
	/// </summary>
	public static readonly int BULLET_PIC_TYPE_RED = 0;
	public static readonly int BULLET_PIC_TYPE_GREEN = 1;
	public static readonly int BULLET_PIC_TYPE_BLUE = 2;
	public static readonly int BULLET_PIC_TYPE_PURPLE = 3;
	public static readonly int BULLET_PIC_TYPE_SWORD = 4;
	public static readonly int BULLET_PIC_TYPE_ARROW = 5;

	public const int SOUL_COL_GAUGE_MAX_GRAZE = 100;
	public const int SOUL_COL_GAUGE_MAX_ATTACK = 250;

	public const int SECOND_SOUL_COL_MODE_BOMB = 0;
	public const int SECOND_SOUL_COL_MODE_ATTACK = 1;



	/// <summary>
	/// Each stage's awake HP is higher than its normal HP. The ratio shrinks from 40000 / 14000,
	/// about 2.9, in stage 1 to 75000 / 50000 = 1.5 in stage 5.
	/// </summary>
	public const float STAGE_1_NORMAL_BOSS_HP = 14000f;
	public const float STAGE_1_AWAKE_BOSS_HP = 40000f;
	public const float STAGE_2_NORMAL_BOSS_HP = 23000f;
	public const float STAGE_2_AWAKE_BOSS_HP = 45000f;
	public const float STAGE_3_NORMAL_BOSS_HP = 30000f;
	public const float STAGE_3_AWAKE_BOSS_HP = 60000f;
	public const float STAGE_4_NORMAL_BOSS_HP = 35000f;
	public const float STAGE_4_AWAKE_BOSS_HP = 60000f;
	public const float STAGE_5_NORMAL_BOSS_HP = 50000f;
	public const float STAGE_5_AWAKE_BOSS_HP = 75000f;

	/// <summary>
	/// The bounds are not symmetric around 0: left is -5.6 and right is 5.04.
	/// </summary>
	public static readonly float BULLET_END_POS_RIGHT = 5.04f;
	public static readonly float BULLET_END_POS_LEFT = -5.6f;
	/// <summary>
	/// Together these bounds span 10.64 across (from -5.6 to 5.04) and 12.21 up and down (from -5
	/// to 7.21).
	/// </summary>
	public static readonly float BULLET_END_POS_UP = 7.21f;
	public static readonly float BULLET_END_POS_DOWN = -5f;

	/// <summary>
	/// Both graze distances, 1.2 and 1.5, are larger than this 1.0.
	/// </summary>
	public static readonly float ENABLE_COLLISION_DISTANCE = 1.0f;
	public static readonly float ADD_GRAZE_DISTANCE = 1.2f;
	/// <summary>
	/// The easy radius is 0.3 wider than the normal 1.2, which leaves a ring of 0.5 beyond the 1.0
	/// collision distance.
	/// </summary>
	public static readonly float ADD_GRAZE_DISTANCE_EASY = 1.5f;

	/// <summary>
	/// These title codes are static readonly like the bullet codes, so a switch cannot use them as
	/// case labels either.
	/// </summary>
	public static readonly int TITLE_LOGO = 0;
	public static readonly int TITLE_MAIN_MENU = 1;
	public static readonly int TITLE_CHAR_SELECT = 2;
	public static readonly int TITLE_MAIN_MENU_BACK = 3;
	public static readonly int TITLE_CUSTOMIZE = 4;
	public static readonly int TITLE_OPTION = 5;
	public static readonly int TITLE_SCORE_BOARD = 6;

	/// <summary>
	/// Life and bomb start at the same count of 4.
	/// </summary>
	public const int BASE_LIFE_COUNT = 4;
	public const int BASE_BOMB_COUNT = 4;

	/// <summary>
	/// For both characters, the soul bullet does more damage than the normal one: 6 / 4 = 1.5 times
	/// here, and 7.5 / 5.5, about 1.36 times, below.
	/// </summary>
	public const float KANGRIM_NORMAL_BULLET_DAMAGE = 4f;
	public const float KANGRIM_SOUL_BULLET_DAMAGE = 6f;

	public const float GIRL_NORMAL_BULLET_DAMAGE = 5.5f;
	public const float GIRL_SOUL_BULLET_DAMAGE = 7.5f;

	public const int LIFE_TYPE_HP = 0;
	public const int LIFE_TYPE_COUNT = 1;

	/// <summary>
	/// These ten menu types run 0 to 9 in one sequence.
	/// </summary>
	public const int MENU_TYPE_GAMESTART = 0;
	public const int MENU_TYPE_SCORE = 1;
	public const int MENU_TYPE_OPTION = 2;
	public const int MENU_TYPE_QUIT = 3;
	public const int MENU_TYPE_ARCADE = 4;
	public const int MENU_TYPE_BOSSRUSH = 5;
	public const int MENU_TYPE_CUSTOMIZE = 6;
	public const int MENU_TYPE_NORMAL = 7;
	public const int MENU_TYPE_EASY = 8;
	public const int MENU_TYPE_HARD = 9;

	public const int GAME_MODE_ARCADE = 0;
	public const int GAME_MODE_BOSSRUSH = 1;
	public const int GAME_MODE_CUSTOMIZE = 2;
	
	/// <summary>
	/// MENU_MODE_OPTION 4 and MENU_MODE_SCORE 5 have the same numbers as MENU_TYPE_ARCADE and
	/// MENU_TYPE_BOSSRUSH, so the two groups must not be compared with each other.
	/// </summary>
	public const int MENU_MODE_OPTION = 4;
	public const int MENU_MODE_SCORE = 5;


	
	public const int SOUL_COL_MODE_GRAZE = 0;
	public const int SOUL_COL_MODE_ATTACK = 1;

	/// <summary>
	/// BGM uses the same convention as SFX, with 0 for on.
	/// </summary>
	public const int BGM_ON = 0;
	public const int BGM_OFF = 1;
	// OPTION_SFX mutes only at 1 (FxSoundPlayer), and a missing key reads 0, so both start on.
	public const int SFX_ON = 0;
	public const int SFX_OFF = 1;

	public static readonly float TITLE_RED_DARK_ALPHA = 0.3f;

	public static readonly int TITLE_MENU_IDLE = 0;
	public static readonly int TITLE_MENU_IN = 1;
	public static readonly int TITLE_MENU_START = 2;

	public const int TITLE_MAIN_START = 0;
	public const int TITLE_MAIN_OPTION = 1;
	public const int TITLE_MAIN_QUIT = 2;

	/// <summary>
	/// Each value equals its stage number.
	/// </summary>
	public const int STAGE_2 = 2;
	public const int STAGE_3 = 3;
	public const int STAGE_4 = 4;
	public const int STAGE_5 = 5;

	/// <summary>
	/// Each key's string value is the same text as the constant's name.
	/// </summary>
	public const string STEAM_ACHIVEMENT_NUMBER_1 = "STEAM_ACHIVEMENT_NUMBER_1";
	public const string STEAM_ACHIVEMENT_NUMBER_2 = "STEAM_ACHIVEMENT_NUMBER_2";
	public const string STEAM_ACHIVEMENT_NUMBER_3 = "STEAM_ACHIVEMENT_NUMBER_3";
	public const string STEAM_ACHIVEMENT_NUMBER_4 = "STEAM_ACHIVEMENT_NUMBER_4";
	public const string STEAM_ACHIVEMENT_NUMBER_5 = "STEAM_ACHIVEMENT_NUMBER_5";
	public const string STEAM_ACHIVEMENT_NUMBER_6 = "STEAM_ACHIVEMENT_NUMBER_6";
	public const string STEAM_ACHIVEMENT_NUMBER_7 = "STEAM_ACHIVEMENT_NUMBER_7";

	/// <summary>
	/// A mutable static that keeps its value across scene loads until something resets it.
	/// </summary>
	public static bool LOADING_END = false;

	/// <summary>
	/// This uses the same formula as the movers, with t unclamped: v0 2, v1 6 and t 0.25 give 2 +
	/// 0.25 * 4 = 3.
	/// </summary>
	public static float GetLinear(float v0, float v1, float t){
		return v0 + (t * (v1 - v0));
	}
}
