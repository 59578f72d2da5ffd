using System;
using System.Collections.Generic;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// The player's achievements (Leaderboard.Achievement items), merged with the configured ones.
    /// </summary>
    [Serializable]
    public class Achievements
    {
        public List<Leaderboard.Achievement> Items = new List<Leaderboard.Achievement>();

        /// <summary>
        /// Adds each configured achievement missing by RefName; stored ones stay as they are.
        /// </summary>
        public void Add(List<Config.Achievement> achievements)
        {
            if (achievements == null)
            {
                return;
            }
            foreach (Config.Achievement config in achievements)
            {
                if (!Items.Exists(a => a.RefName == config.RefName))
                {
                    Items.Add(new Leaderboard.Achievement { RefName = config.RefName, Points = config.Points, IsLocked = config.IsLocked });
                }
            }
        }
    }
}
