namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;

    /// <summary>
    /// Members start at 1, so default(LeaderboardStart) is 0 and matches no named member.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Retrieves a window of the globally-sorted leaderboard, starting from the global top
        /// score.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// Retrieves a window of the leaderboard, starting from results near to the player's score.
        /// </summary>
        PlayerCentered = 2,
    }

    /// <summary>
    /// Leaderboards have different timespans:
    /// - Daily leaderboards have new rankings generated every day.
    /// - Weekly leaderboards have new rankings generated every week.
    /// - AllTime leaderboards' rankings are never reset.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// A leaderboard that resets every day.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// A leaderboard that resets every week.
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// A leaderboard that never resets.
        /// </summary>
        AllTime = 3,
    }

    /// <summary>
    /// Leaderboard collection type. These are orthogonal to <see cref="LeaderboardTimeSpan"/>.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// A regular public leaderboard. Its scores can be seen by other players.
        /// </summary>
        Public = 1,

        /// <summary>
        /// A social leaderboard. Its scores can be seen by players' social graph only.
        /// </summary>
        Social = 2,
    }

    /// <summary>
    /// Data source: whether the data to be loaded should come only from the local UI cache or
    /// from the network. ReadCacheOrNetwork will return data from the cache if that is
    /// available and otherwise go to the network. ReadNetworkOnly will go against the network and
    /// always return up-to-date data.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read from cache or go to the network. The data will return from the disk
        /// cache if is it available, otherwise it will make a network call and return that data.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Read from the network only. The data will always be retrieved over the network and will
        /// be up to date.
        /// </summary>
        ReadNetworkOnly = 1,
    }

    /// <summary>
    /// Placement of popups on the screen.
    /// </summary>
    public enum Gravity
    {
        /// <summary>
        /// Values are explicit and not sequential, and none is 0, so default(Gravity) is not any
        /// named placement. Keep each number unchanged, because a cast to int exposes it.
        /// </summary>
        TOP = 48,
        BOTTOM = 80,
        LEFT = 3,
        RIGHT = 5,
        CENTER_HORIZONTAL = 1,
    }

    /// <summary>
    /// Where a video capture is sent.
    /// </summary>
    public enum VideoCaptureMode
    {
        /// <summary>
        /// Unknown is -1 and File is 0, so default(VideoCaptureMode) is File, not Unknown. Check
        /// explicitly for Unknown rather than relying on the default.
        /// </summary>
        Unknown = -1,
        File = 0,
        Stream = 1,
    }

    /// <summary>
    /// States of the video capture overlay.
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        /// <summary>
        /// No member is 0, so default(VideoCaptureOverlayState) matches no name. The states start
        /// at 1 with Shown.
        /// </summary>
        Unknown = -1,
        Shown = 1,
        Started = 2,
        Stopped = 3,
        Dismissed = 4,
    }

    /// <summary>
    /// Quality levels of a video capture.
    /// </summary>
    public enum VideoQualityLevel
    {
        /// <summary>
        /// SD is 0 and Unknown is -1, so default(VideoQualityLevel) is SD, not Unknown.
        /// </summary>
        Unknown = -1,
        SD = 0,
        HD = 1,
        XHD = 2,
        FullHD = 3,
    }

    /// <summary>
    /// A delegate that will get invoked when an invitation is recieved.
    /// </summary>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
