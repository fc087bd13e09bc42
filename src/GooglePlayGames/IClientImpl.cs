namespace GooglePlayGames
{
    using UnityEngine;

    using GooglePlayGames.Native;
    using GooglePlayGames.OurUtils;
    using Types = GooglePlayGames.Native.PInvoke.Types;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.BasicApi.Nearby;

    /// <summary>
    /// This interface encapsulates the differences between the Android
    /// and non-Android (and additionally, the two modes of Android) that the PlayGamesPlatform
    /// implementation has to deal with
    /// </summary>
    internal interface IClientImpl
    {
        /// <summary>
        /// Builds the native platform configuration from the Unity-side client configuration.
        /// </summary>
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(
            PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);

        /// <summary>
        /// Takes a raw native API client pointer, and the result arrives through the callback
        /// together with a status code.
        /// </summary>
        void GetPlayerStats(System.IntPtr apiClientPtr, System.Action<CommonStatusCodes, PlayerStats> callback);

        void SetGravityForPopups(System.IntPtr apiClient, Gravity gravity);
    }
}
