// Stand-in for Steamworks.NET (the Steam SDK wrapper): the API starts, achievements live in memory, and the
// callback results queued by RequestCurrentStats/StoreStats are delivered to Callback<T> handlers by RunCallbacks.
using System;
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

    public enum EResult
    {
        k_EResultOK = 1,
        k_EResultFail = 2
    }

    public struct UserStatsReceived_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct UserStatsStored_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct UserAchievementStored_t
    {
        public ulong m_nGameID;
        public bool m_bGroupAchievement;
        public string m_rgchAchievementName;
        public uint m_nCurProgress;
        public uint m_nMaxProgress;
    }

    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        readonly DispatchDelegate m_func;

        Callback(DispatchDelegate func) { m_func = func; }

        /// <summary>Registers the handler; RunCallbacks delivers every queued T to it.</summary>
        public static Callback<T> Create(DispatchDelegate func)
        {
            Callback<T> cb = new Callback<T>(func);
            SteamAPI.Register(typeof(T), o => cb.m_func((T)o));
            return cb;
        }
    }

    public static class SteamAPI
    {
        static readonly Dictionary<Type, List<Action<object>>> s_handlers = new Dictionary<Type, List<Action<object>>>();
        static readonly List<object> s_queue = new List<object>();

        public static bool Init() { return true; }

        public static void Shutdown() { s_queue.Clear(); }

        /// <summary>Delivers the queued callback results, oldest first.</summary>
        public static void RunCallbacks()
        {
            object[] due = s_queue.ToArray();
            s_queue.Clear();
            foreach (object result in due)
            {
                List<Action<object>> list;
                if (!s_handlers.TryGetValue(result.GetType(), out list)) continue;
                foreach (Action<object> h in list.ToArray()) h(result);
            }
        }

        internal static void Register(Type type, Action<object> handler)
        {
            List<Action<object>> list;
            if (!s_handlers.TryGetValue(type, out list)) s_handlers[type] = list = new List<Action<object>>();
            list.Add(handler);
        }

        internal static void Queue(object result) { s_queue.Add(result); }

        internal static void ResetStandIn()
        {
            s_handlers.Clear();
            s_queue.Clear();
            SteamUserStats.s_achievements.Clear();
        }
    }

    public static class SteamUserStats
    {
        internal static readonly Dictionary<string, bool> s_achievements = new Dictionary<string, bool>();

        static ulong GameId { get { return new CGameID(SteamUtils.GetAppID()).m_GameID; } }

        public static bool RequestCurrentStats()
        {
            SteamAPI.Queue(new UserStatsReceived_t { m_nGameID = GameId, m_eResult = EResult.k_EResultOK });
            return true;
        }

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
            SteamAPI.Queue(new UserStatsStored_t { m_nGameID = GameId, m_eResult = EResult.k_EResultOK });
            SteamAPI.Queue(new UserAchievementStored_t { m_nGameID = GameId });
            return true;
        }
    }

    public static class SteamUtils
    {
        public static AppId_t GetAppID() { return new AppId_t(480); }
    }
}
