using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    using GooglePlayGames.OurUtils;
    using System;
    using GooglePlayGames.BasicApi.SavedGame;
    using GooglePlayGames.BasicApi;

    /// <summary>
    /// An enumeration of visibility levels for events.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// Do not reveal this event to the player.
        /// </summary>
        Hidden = 0x1,

        /// <summary>
        /// Reveal the event to the player.
        /// </summary>
        Revealed = 0x2,
    }

    /// <summary>
    /// Interface for the events implementation-side of GPG.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Retrieves an event with the given ID, optionally forcing a reload from the server.
        /// </summary>
        /// <param name="source">The source of the data: If ReadCacheOrNetwork, then the call may
        /// return a cached value; if the value is not cached, it will go over the network. If set
        /// to ReadNetworkOnly, the call will always go to network and will never return a cached
        /// value.
        /// </param>
        /// <param name="callback">A callback that returns the status of the operation and <see
        /// cref="IEvent" /> for the operation.
        /// </param>
        void FetchEvent(DataSource source, string eventId,
               System.Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Retrieves all the events associated with the current player and game, optionally
        /// forcing a reload from the server.
        /// </summary>
        /// <remarks> This call isn't paginated, so any number of events could be returned.</remarks>
        /// <param name="source">The source of the data: If ReadCacheOrNetwork, then the call may
        /// return a cached value; if the value is not cached, it will go over the network. If set
        /// to ReadNetworkOnly, the call will always go to network and will never return a cached
        /// value.
        /// </param>
        /// <param name="callback">A callback that returns the status of the operation and a list of
        /// events for the operation.
        /// </param>
        void FetchAllEvents(DataSource source,
            System.Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Increments the event with the given ID by the specified number of steps.
        /// </summary>
        /// <param name="eventId">Event identifier.</param>
        /// <param name="stepsToIncrement">The number of steps to increment the event by.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
