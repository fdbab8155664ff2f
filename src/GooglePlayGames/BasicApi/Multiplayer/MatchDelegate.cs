namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    ///  Used to signal when a matches have been updated due to a callback from the api.
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
