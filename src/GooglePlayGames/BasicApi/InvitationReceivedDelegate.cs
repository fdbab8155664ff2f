namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Invitation received delegate.
    /// </summary>
    public delegate void InvitationReceivedDelegate(Multiplayer.Invitation invitation, bool shouldAutoAccept);
}
