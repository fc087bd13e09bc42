namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// The result of attempting to initialize the connection client.
    /// If a version update is required, the system automatically displays
    /// a dialog asking the player to update their Nearby Connections API.
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>The request succeeded. The class is good to use.</summary>
        Success = 0,
        /// <summary>This version of the SDK is out of date.</summary>
        VersionUpdateRequired = 1,
        /// <summary>Any other error occurred when initializing.</summary>
        InternalError = 2,
    }

    /// <summary>
    /// A found endpoint arrives with its full details, but a lost one is reported only by its ID.
    /// </summary>
    public interface IDiscoveryListener
    {
        void OnEndpointFound(EndpointDetails discoveredEndpoint);
        void OnEndpointLost(string lostEndpointId);
    }

    /// <summary>
    /// Both calls identify the other side by its remote endpoint ID.
    /// </summary>
    public interface IMessageListener
    {
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
