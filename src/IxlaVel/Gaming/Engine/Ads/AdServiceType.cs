/*
 * Enums for ad formats, ad mode, sub-services, on-screen placements and the config service type.
 */
namespace IxlaVel.Gaming.Engine.Ads
{
    public enum AdsType
    {
        FullScreen,
        Banner,
    }
    public enum AdsStatus
    {
        Off,
        Development,
        Live,
    }

    public enum AdsSubServices
    {
        MoreGame,
        FullScreen,
    }

    public enum AdsPlaceArea
    {
        /// <summary>
        /// General is pinned to -1, so MainMenu is 0 and each later member counts up by one; for
        /// example, GameOver is 2.
        /// </summary>
        General = -1,
        MainMenu,
        PauseMenu,
        GameOver,
        LevelSelection,
        HelpMenu,
        RecordsMenu,
        SettingMenu,
        StoreMenu,
        Profile,
        DailyBonus,
        FreeCoins,
        Achivements,
        Missions,
        FreeContinue,
        FreeLevel,
        GameWin,
    }

    public enum AdServiceType
    {
        JSonBasedXMLString,
    }
}
