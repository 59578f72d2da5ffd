/*
 * Enums for what a leaderboard ranks by, score or time, and its sort direction.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace IxlaVel.Gaming.Engine.Leaderboard
{
    public enum LeaderboardType
    {
        Score,
        Time
    }

    public enum ShortMethod
    {
        Ascending,
        Descending
    }
}
