/*
 * Picks the Play Games client for the running platform: a DummyClient inside the Unity editor,
 * otherwise an AndroidClient.
 */
using UnityEngine;
using GooglePlayGames.Android;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    internal class PlayGamesClientFactory
    {
        internal static IPlayGamesClient GetPlatformPlayGamesClient() {
            if (Application.isEditor) {
                return new DummyClient();
            }

            return new AndroidClient();
        }
    }
}
