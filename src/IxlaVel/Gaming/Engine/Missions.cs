using System;
using System.Collections.Generic;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// The player's missions, merged with the configured ones.
    /// </summary>
    [Serializable]
    public class Missions
    {
        public List<Config.Mission> Items = new List<Config.Mission>();

        /// <summary>
        /// Adds each configured mission missing by ID; stored ones stay as they are.
        /// </summary>
        public void Add(List<Config.Mission> missions)
        {
            if (missions == null)
            {
                return;
            }
            foreach (Config.Mission config in missions)
            {
                if (!Items.Exists(m => m.ID == config.ID))
                {
                    Items.Add(config);
                }
            }
        }
    }
}
