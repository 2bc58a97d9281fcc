/*
 * The scenes around the levels, as the engine would load them from their scene files:
 * Splash, Loader, MainMenu, Map, Comics and Trophies.
 */
using UnityEngine;
using static Host.Kit;

namespace Host
{
    public static class MenuScenes
    {
        public const string First = "Splash";

        public static void Register()
        {
        }
    }
}
