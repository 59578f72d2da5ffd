using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IxlaVel.Gaming.Engine.Leaderboard
{
    /// <summary>
    /// The player's stored board; its XML type name differs from Config.Leaderboard's.
    /// </summary>
    [Serializable]
    [XmlType("PlayerLeaderboard")]
    public class Leaderboard
    {
        public string RefName = string.Empty;
        public LeaderboardType LeaderboardType = LeaderboardType.Score;
        public ShortMethod ShortMethod = ShortMethod.Descending;
        public int MaxScores = 10;
        public List<Score> Scores = new List<Score>();
    }

    [Serializable]
    public class Score
    {
        public string Name = string.Empty;
        public float Value;
    }

    /// <summary>
    /// The player's stored achievement; its XML type name differs from Config.Achievement's.
    /// </summary>
    [Serializable]
    [XmlType("PlayerAchievement")]
    public class Achievement
    {
        public string RefName = string.Empty;
        public string Points = "0";
        public bool IsLocked;
    }
}
