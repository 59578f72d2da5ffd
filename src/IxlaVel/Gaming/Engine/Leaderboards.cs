using System;
using System.Collections.Generic;
using System.Linq;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// The player's boards (Leaderboard.Leaderboard items), merged with the configured ones.
    /// </summary>
    [Serializable]
    public class Leaderboards
    {
        public List<Leaderboard.Leaderboard> Items = new List<Leaderboard.Leaderboard>();

        /// <summary>
        /// Adds each configured board missing by RefName and refreshes the settings of those
        /// already stored; stored scores stay.
        /// </summary>
        public void Add(List<Config.Leaderboard> boards)
        {
            if (boards == null)
            {
                return;
            }
            foreach (Config.Leaderboard config in boards)
            {
                Leaderboard.Leaderboard board = Items.Find(b => b.RefName == config.RefName);
                if (board == null)
                {
                    board = new Leaderboard.Leaderboard { RefName = config.RefName };
                    Items.Add(board);
                }
                Leaderboard.LeaderboardType type;
                if (Enum.TryParse(config.LeaderboardType, true, out type))
                {
                    board.LeaderboardType = type;
                }
                Leaderboard.ShortMethod method;
                // Without a valid method a score board ranks high first and a time board low first.
                if (!Enum.TryParse(config.ShortMethod, true, out method))
                {
                    method = board.LeaderboardType == Leaderboard.LeaderboardType.Time ? Leaderboard.ShortMethod.Ascending : Leaderboard.ShortMethod.Descending;
                }
                board.ShortMethod = method;
                board.MaxScores = config.MaxScores;
            }
        }

        /// <summary>
        /// result[0] holds the names and result[1] the scores, "\n"-joined, best first and at most
        /// MaxScores of them (all when MaxScores is 0 or less). An unknown board gives two empty
        /// strings.
        /// </summary>
        public void GetScores(string board, out string[] result)
        {
            result = new string[] { string.Empty, string.Empty };
            Leaderboard.Leaderboard found = Items.Find(b => b.RefName == board);
            if (found == null)
            {
                return;
            }
            IEnumerable<Leaderboard.Score> scores = found.ShortMethod == Leaderboard.ShortMethod.Ascending
                ? found.Scores.OrderBy(s => s.Value)
                : found.Scores.OrderByDescending(s => s.Value);
            if (found.MaxScores > 0)
            {
                scores = scores.Take(found.MaxScores);
            }
            result[0] = string.Join("\n", scores.Select(s => s.Name));
            result[1] = string.Join("\n", scores.Select(s => s.Value.ToString()));
        }
    }
}
