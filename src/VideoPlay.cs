using UnityEngine;

public class VideoPlay : MonoBehaviour {

    public static bool IsSplashCompleted = false;
    private bool isNextSceneLoaded = false;

	// Use this for initialization
	void Start ()
    {
        switch (IxlaVel.Gaming.Engine._PGS.VideoType)
        {
#if UNITY_ANDROID || UNITY_IOS
            case SplashType.VIDEO:
                Handheld.PlayFullScreenMovie(IxlaVel.Gaming.Engine._PGS.PromoFileName, Color.black, FullScreenMovieControlMode.CancelOnInput);
                IxlaVel.Gaming.Engine._PGS.LoadMenu();
                break;
#else
            case SplashType.VIDEO:
                break;
#endif

            case SplashType.SPLASH_ANIMATION:
                Invoke("LoadMenu", 3f);
                break;
        }
	}

    void LoadMenu()
    {
        IsSplashCompleted = true;
    }

	// Update is called once per frame
	void Update ()
    {
        if(!isNextSceneLoaded)
        {
            if(IsSplashCompleted)
            {
                isNextSceneLoaded = true;
                IxlaVel.Gaming.Engine._PGS.LoadMenu();
            }
        }
	}
}
