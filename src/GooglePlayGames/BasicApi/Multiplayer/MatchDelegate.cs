using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi.Multiplayer
{

    /// <summary>
    /// Delegate invoked when we receive information about a match.
    /// </summary>
    /// <param name="match">The match whose data just changed.</param>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
