// Stand-in for SteamManager.cs, the Steamworks.NET companion script: one kept-alive instance (made on first use
// of Initialized if the scene has none); the Steam API stand-in needs no start.
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    static SteamManager s_instance;

    /// <summary>True once the instance has woken (Awake).</summary>
    public static bool Initialized
    {
        get
        {
            if (s_instance == null) new GameObject("SteamManager").AddComponent<SteamManager>();
            return s_instance != null;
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
    }

    void OnDestroy()
    {
        if (s_instance == this) s_instance = null;
    }

    internal static void ResetStandIn() { s_instance = null; }
}
