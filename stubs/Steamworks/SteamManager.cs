// Stand-in for SteamManager.cs, the Steamworks.NET companion script: one kept-alive instance (made on first use
// of Initialized if the scene has none) that starts the Steam API stand-in in Awake and pumps its callbacks.
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    static SteamManager s_instance;
    bool m_initialized;

    /// <summary>The result of SteamAPI.Init() in the instance's Awake.</summary>
    public static bool Initialized
    {
        get
        {
            if (s_instance == null) new GameObject("SteamManager").AddComponent<SteamManager>();
            return s_instance != null && s_instance.m_initialized;
        }
    }

    void Awake()
    {
        if (s_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        s_instance = this;
        DontDestroyOnLoad(gameObject);
        m_initialized = Steamworks.SteamAPI.Init();
    }

    void Update()
    {
        if (m_initialized) Steamworks.SteamAPI.RunCallbacks();
    }

    void OnDestroy()
    {
        if (s_instance != this) return;
        s_instance = null;
        if (m_initialized) Steamworks.SteamAPI.Shutdown();
    }

    internal static void ResetStandIn() { s_instance = null; }
}
