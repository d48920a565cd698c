/*
 * Wraps Steamworks achievement calls. Start registers stat callbacks when Steam is initialized,
 * UnlockAchievment sets one of seven achievements if it is still locked and stores stats a second
 * later, and IsCheckAchivement reports whether one is still locked. Both public calls return early
 * when SteamManager is not initialized, and the Steam API is shut down when the application quits.
 */
using UnityEngine;
using System.Collections;
using Steamworks;

public class SteamScript : MonoBehaviour {
	
	/// <summary>
	/// Built from the running app's id in Start; left unset when Steam is not initialized.
	/// </summary>
	private CGameID m_GameID;

	// コールバック関数への登録.
	protected Callback<UserStatsReceived_t> m_UserStatsReceived;
	/// <summary>
	/// The Callback objects are held in fields so that their registrations stay alive as long as
	/// this component does.
	/// </summary>
	protected Callback<UserStatsStored_t> m_UserStatsStored;
	protected Callback<UserAchievementStored_t> m_UserAchievementStored;

	private bool isActive;


	// ▼▼ 開　始 ▼▼.
	void Start () {
		if( SteamManager.Initialized )
		{
			m_GameID = new CGameID(SteamUtils.GetAppID());
			m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
			m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
			m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);
		}
	}

	/// <summary>
	/// Indices 0 to 6 select the seven achievement names in EnvValue.
	/// </summary>
	public void UnlockAchievment(int index)
	{
		if( SteamManager.Initialized == false )
		{
			return;
		}
		string achievementName = string.Empty;
		switch( index )
		{
		case 0:
			achievementName = EnvValue.STEAM_ACHIVEMENT_NUMBER_1;
			break;
		case 1:
			achievementName = EnvValue.STEAM_ACHIVEMENT_NUMBER_2;
			break;
		case 2:
			achievementName = EnvValue.STEAM_ACHIVEMENT_NUMBER_3;
			break;
		case 3:
			achievementName = EnvValue.STEAM_ACHIVEMENT_NUMBER_4;
			break;
		case 4:
			achievementName = EnvValue.STEAM_ACHIVEMENT_NUMBER_5;
			break;
		case 5:
			achievementName = EnvValue.STEAM_ACHIVEMENT_NUMBER_6;
			break;
		case 6:
			achievementName = EnvValue.STEAM_ACHIVEMENT_NUMBER_7;
			break;
		}
		bool isUnlocked = false;
		// When the query fails, or when the achievement is already unlocked, nothing is set or
		// stored.
		bool ret = SteamUserStats.GetAchievement(achievementName, out isUnlocked);
		if( ret )
		{
			if( !isUnlocked )
			{
				SteamUserStats.SetAchievement(achievementName);
				// SetAchievement only changes the local state; StoreStats, called from the
				// coroutine, sends it to Steam.
				StartCoroutine(StoreStatsCoroutine());
			}
		}
	}

	/// <summary>
	/// Checks once per frame until more than one second has passed, then calls StoreStats once.
	/// </summary>
	IEnumerator StoreStatsCoroutine()
	{
		bool isLoop = true;
		float startTime = Time.time;
		while( isLoop )
		{
			yield return null;
			if( startTime + 1F < Time.time )
			{
				SteamUserStats.StoreStats();
				isLoop = false;
			}
		}
	}

	/// <summary>
	/// Returns true only when Steam is running, the query succeeds and the achievement is still
	/// locked; an unlocked achievement and a failed query both give false.
	/// </summary>
	public bool IsCheckAchivement(int index)
	{
		if( SteamManager.Initialized == false )
		{
			return false;
		}
		string achievementName = string.Empty;
		switch( index )
		{
		case 0:
			achievementName = EnvValue.STEAM_ACHIVEMENT_NUMBER_1;
			break;
		case 1:
			achievementName = EnvValue.STEAM_ACHIVEMENT_NUMBER_2;
			break;
		case 2:
			achievementName = EnvValue.STEAM_ACHIVEMENT_NUMBER_3;
			break;
		case 3:
			achievementName = EnvValue.STEAM_ACHIVEMENT_NUMBER_4;
			break;
		case 4:
			achievementName = EnvValue.STEAM_ACHIVEMENT_NUMBER_5;
			break;
		case 5:
			achievementName = EnvValue.STEAM_ACHIVEMENT_NUMBER_6;
			break;
		case 6:
			achievementName = EnvValue.STEAM_ACHIVEMENT_NUMBER_7;
			break;
		}
		bool isUnlocked = false;
		bool ret = SteamUserStats.GetAchievement(achievementName, out isUnlocked);
		if( !ret )
		{
			return false;
		}
		if( isUnlocked )
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Ends the Steam API session when the application quits.
	/// </summary>
	void OnApplicationQuit()
	{
		SteamAPI.Shutdown();
	}
	
	void OnUserStatsReceived(UserStatsReceived_t pCallback)
	{
		if( SteamManager.Initialized == false )
		{
			return;
		}
	}
	
	void OnUserStatsStored(UserStatsStored_t pCallback)
	{
	}

	void OnAchievementStored(UserAchievementStored_t pCallback)
	{
	}
}
