/*
 * Serializable holder of three integer single-player counters: help, undo, hint.
 */
using System;

namespace IxlaVel.Gaming.Engine
{
    [Serializable]
    public class Stats
    {
        public int SinglePlayerHelp;
        public int SinglePlayerUndo;
        public int SinglePlayerHint;
    }
}
