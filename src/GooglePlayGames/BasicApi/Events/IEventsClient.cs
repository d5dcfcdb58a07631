#if (UNITY_ANDROID || (UNITY_IOS && !NO_GPGS) || (UNITY_WP8 && !NO_GPGS) || (UNITY_MAC && !NO_GPGS))
namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;

    public interface IEventsClient
    {
        /// <summary>
        /// Retrieve all <see cref="Event"/> records for the currently authenticated user.
        /// </summary>
        /// <param name="source">The DataSource to retrieve records from.</param>
        /// <param name="callback">Callback invoked when the records are retrieved.</param>
        void FetchAllEvents(
            DataSource source,
            Action<ResponseStatus, List<IEvent>> callback);


        /// <summary>
        /// Retrieves the <see cref="Event"/> record for the specified <paramref name="eventId"/>.
        /// </summary>
        /// <param name="source">The DataSource to retrieve the record from.</param>
        /// <param name="eventId">The identifier of the event record to retrieve.</param>
        /// <param name="callback">Callback invoked when the record is retrieved.</param>
        void FetchEvent(DataSource source,
                        string eventId,
                        Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the <see cref="Event"/> record by the specified value..
        /// </summary>
        /// <returns>The increment event.</returns>
        /// <param name="eventId">Event identifier.</param>
        /// <param name="stepsToIncrement">Amount of time to increment event.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
#endif
