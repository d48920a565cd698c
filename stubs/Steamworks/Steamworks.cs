// Stand-in for Steamworks.NET (the Steam SDK wrapper): achievements live in memory. Callback<T> handlers are
// kept by result type; StoreStats hands its UserStatsStored_t result to them at once.
using System.Collections.Generic;

namespace Steamworks
{
    public struct AppId_t
    {
        public uint m_AppId;
        public AppId_t(uint value) { m_AppId = value; }
    }

    public struct CGameID
    {
        public ulong m_GameID;
        public CGameID(AppId_t nAppID) { m_GameID = nAppID.m_AppId; }
    }

    public struct UserStatsReceived_t { }

    public struct UserStatsStored_t { }

    public struct UserAchievementStored_t { }

    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        internal static readonly List<DispatchDelegate> s_handlers = new List<DispatchDelegate>();

        public static Callback<T> Create(DispatchDelegate func) { s_handlers.Add(func); return new Callback<T>(); }
    }

    public static class SteamAPI
    {
        public static void Shutdown() { }
    }

    public static class SteamUserStats
    {
        internal static readonly Dictionary<string, bool> s_achievements = new Dictionary<string, bool>();

        /// <summary>Any name is known; one never set reads as not achieved.</summary>
        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = pchName != null && s_achievements.ContainsKey(pchName) && s_achievements[pchName];
            return true;
        }

        public static bool SetAchievement(string pchName)
        {
            if (pchName != null) s_achievements[pchName] = true;
            return true;
        }

        public static bool StoreStats()
        {
            foreach (var handler in Callback<UserStatsStored_t>.s_handlers.ToArray()) handler(new UserStatsStored_t());
            return true;
        }
    }

    public static class SteamUtils
    {
        public static AppId_t GetAppID() { return new AppId_t(480); }
    }
}
