#if (UNITY_ANDROID || (UNITY_IOS && !NO_GPGS) || (UNITY_WP8 && !NO_GPGS) || (UNITY_MAC && !NO_GPGS))
namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;

    /// <summary>
    /// Delegate to be invoked when an invitation is received, either because the player is
    /// running the game and receives an invitation, or because the player accepted an invitation
    /// through Google Play games.
    /// </summary>
    /// <param name="invitation">The invitation that was received.</param>
    /// <param name="shouldAutoAccept">If set to <c>true</c>, it means that the player
    /// is already accepting the invitation and you should start the game. For example, this
    /// happens if the player accepts an invitation from the Google Play Games UI.
    /// Otherwise, it is just an invitation that the player received while running the game,
    /// and you can use this handler to send the invitation to the Play Games default UI.</param>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
#endif
