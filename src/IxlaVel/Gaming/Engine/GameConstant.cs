namespace IxlaVel.Gaming.Engine
{
    public static class GameConstant
    {
        public const string SCIFI_THEME = "SciFi";
        public const int LIFE_COUNT = 5;
        // As the global PlayerPreferance's default of 100 coins.
        public const int DEF_COIN = 100;
    }
}
