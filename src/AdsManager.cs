using UnityEngine;

/// <summary>
/// Ad settings per screen. Kept across scenes: the first instance stays, later ones remove
/// themselves.
/// </summary>
public class AdsManager : Singleton<AdsManager>
{
    [System.Serializable]
    public class ScreenAd
    {
        public bool IsShowFirstTimeAd;
    }

    public ScreenAd MainMenuAd = new ScreenAd();

    void Awake()
    {
        if (Me != this)
        {
            Destroy(this);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The game's code shows no banner through this manager, so there is none to remove.
    /// </summary>
    public void DestroyBannerAd()
    {
        MyDebug.Log("AdsManager::DestroyBannerAd => no banner shown");
    }
}
