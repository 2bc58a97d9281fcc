/*
 * The level scenes, as the engine would load them from their scene files: Gameplay (the Griddle
 * board, or the cells board with --board cells), Tutorial, MiniGame and Receipts; and the board
 * as text for the `board` command.
 */
using UnityEngine;
using static Host.Kit;

namespace Host
{
    public static class LevelScenes
    {
        public static void Register(string board)
        {
        }

        /// <summary>The level board on screen: a character a cell and the clue numbers.</summary>
        public static string Board()
        {
            return "";
        }
    }
}
