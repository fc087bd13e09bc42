namespace GooglePlayGames.BasicApi.Multiplayer
{
    using Types = GooglePlayGames.Native.PInvoke.Types;

    /// <summary>
    /// A delegate that will get invoked when in game match events are receieved.
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
